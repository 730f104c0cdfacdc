/*
 * Maps a team manage sub-scene type to the localized title shown in the bottom bar.
 */
namespace TeamManage
{
    /// <summary>
    /// 팀관리 화면 공통
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// 하단 바에 보여줄 화면 이름
        /// </summary>
        public static string GetCurrSceneName(TeamManageSubScene.Type type)
        {
            // The three equipment-related types share one title; every type not listed, including
            // Roster, falls through to the general title below.
            switch (type)
            {
                case TeamManageSubScene.Type.EquipManage:
                case TeamManageSubScene.Type.EquipUpgrade:
                case TeamManageSubScene.Type.TeamUniform:
                    return Manage.Utility.GetString(929000);    // 장비
                case TeamManageSubScene.Type.PlayerEnchant:
                    return Manage.Utility.GetString(925500);    // 선수 강화
                case TeamManageSubScene.Type.PlayerTrade:
                    return Manage.Utility.GetString(925700);    // 트레이드
                case TeamManageSubScene.Type.Training:
                    return Manage.Utility.GetString(925600);    // 훈련
            }
            // Also the result for any enum value added later until it gets its own case.
            return Manage.Utility.GetString(925000);    // 팀관리
        }
    }
}
