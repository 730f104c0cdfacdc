/*
 * Lists the equipment sets a player currently has, with one pooled row per set entry inside a
 * grid. Init creates the pool, which Apply uses without a null check, so Init has to run first.
 * Apply removes the old rows and fills one row per set using data from EquipSetTBL.
 */
using UnityEngine;

public class EquipSetActiveDetailViewUI : UIBase
{
    //--------------------------------------------------
    // Inspector 변수.
    //--------------------------------------------------
    [SerializeField]
    private UIGrid                                  uiGrid;
    [SerializeField]
    private GameObject                              goPrefab;

    //--------------------------------------------------
    // 일반 변수.
    //--------------------------------------------------
    public GameObjectPool                           goPool                                  = null;

    //--------------------------------------------------
    // Init
    //--------------------------------------------------
    public override void Init()
    {
        base.Init();

        goPool                                      = GameObjectPool.MakeComponent(gameObject, goPrefab, 2, 2);
    }

    public void Apply(PlayerBase player)
    {
        ClearPool();

        // player and player.equipment are dereferenced without checks. An empty or null set list
        // leaves the grid empty.
        if(null != player.equipment.setEquips && 0 < player.equipment.setEquips.Count )
        {
            for( int i = 0; i < player.equipment.setEquips.Count; i++ )
            {
                GameObject goChild                      = goPool.AddChild(uiGrid.gameObject);
                if( null != goChild )
                {
                    EquipSetDetailInfoItemUI setInfo    = goChild.GetComponent<EquipSetDetailInfoItemUI>();
                    if( null != setInfo )
                    {
                        setInfo.Apply( player, EquipSetTBL.GetData( player.equipment.setEquips[i].setID ) );
                    }
                }

                // The grid is repositioned after every added row, including when a row lacks
                // EquipSetDetailInfoItemUI.
                uiGrid.Reposition();
            }
        }

        // The view is hidden after filling, so showing it is left to the caller.
        SetActive(false);
    }

    void ClearPool()
    {
        if( null != goPool)
        {
            // When Remove reports that rows were removed, the grid is flagged to lay itself out
            // again.
            if( true == goPool.Remove(uiGrid.gameObject) )
            {
                uiGrid.repositionNow            = true;
            }
        }
    }

}
