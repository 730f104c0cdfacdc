/// <summary>
/// Settings of the player detail box.
/// </summary>
public static class DetailBox
{
    /// <summary>
    /// Whether the detail box's menu buttons (equipment, skill, growth, price, level, contract)
    /// can be pressed: not for another user's player or in a screen that only shows him.
    /// </summary>
    public class DetailButton
    {
        public DetailButton(bool enable = true)
        {
            isEnable = enable;
        }

        public bool isEnable { get; set; }
    }
}
