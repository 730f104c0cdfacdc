/*
 * Builds PlayerBase cards from the player table by player ID. Each richer overload first calls a
 * simpler one and then assigns its extra fields to the result. Every overload returns null when
 * the table has no entry for the ID.
 */
using UnityEngine;

public class PlayerFactory {
	public PlayerFactory() {

	}

    public static PlayerBase BuildNewCard(int uniqueID, int playerID) {
        PlayerData baseData = PlayerTBL.GetData(playerID);
        if (baseData == null) {            
            return null;
        }

        return new PlayerBase(uniqueID, baseData);
    }

    public static PlayerBase BuildNewCard(int playerID)
    {
        // The player ID is also used as the unique ID when none is given.
        return BuildNewCard(playerID, playerID);
    }

    public static PlayerBase BuildNewCard(int playerID, int enchant, int exp)
    {
        PlayerBase newInfo = BuildNewCard(playerID);
        if (newInfo != null)
        {
            newInfo.playerEnchant = enchant;
            newInfo.trainingEXP = exp;
        }
        return newInfo;
    }

    /// <summary>
    /// As above; bLog writes the built card to the log like the full build does.
    /// </summary>
    public static PlayerBase BuildNewCard(int playerID, int enchant, int exp, bool bLog)
    {
        PlayerBase newInfo = BuildNewCard(playerID, enchant, exp);
        if (newInfo != null && bLog)
            Debug.LogFormat("Name : {0}, Enchant : {1}, Overall : {2}", newInfo.name, newInfo.playerEnchant, newInfo.overall);
        return newInfo;
    }

    /// <summary>
    /// Restores a full card with a caller-supplied unique ID, and a nonzero bLock marks it locked.
    /// On success it always writes the name, enchant and overall through the error log.
    /// </summary>
    public static PlayerBase BuildNewCard(int uniqueID, int playerID, int enchant, int trainingPoint, int recharter, ConditionState condition, float staminaValue, int exp, byte bLock, int skillUID, long playerPrice
        , byte btRecharterAble)
    {
        PlayerBase newInfo = BuildNewCard(uniqueID, playerID);
        if (newInfo != null)
        {
            newInfo.playerEnchant = enchant;
            newInfo.trainingEXP = exp;            
            newInfo.trainingPoint = trainingPoint;
            newInfo.remainRecharter = recharter;
            // 대여 재계약 가능 여부.
            newInfo.SetRentalState(btRecharterAble);            
            newInfo.condition = condition;
            newInfo.staminaValue = staminaValue;
            newInfo.isLock = (0 < bLock) ? true : false;
            newInfo.skillUID = skillUID;
            newInfo.price = playerPrice;
            
            Debug.LogErrorFormat("Name : {0}, Enchant : {1}, Overall : {2}", newInfo.name, newInfo.playerEnchant, newInfo.overall);
        }
        return newInfo;
    }    

    /// <summary>
    /// position is cast directly to PlayerPosition. Together with slotIndex it goes into the
    /// pitcher fields when the card is a pitcher and into the batter fields otherwise; condition
    /// and stamina are set in both cases.
    /// </summary>
    public static PlayerBase BuildNewCard(int playerID, int position, int slotIndex, int enchant, int exp, ConditionState condition, float staminaValue)
    {
        PlayerBase newInfo = BuildNewCard(playerID, enchant, exp);        
        if (newInfo != null)
        {            
            if (newInfo.isPitcher)
            {
                newInfo.pitcherPosition = (PlayerPosition)position;
                newInfo.pitcherIndex = slotIndex;
            }
            else
            {
                newInfo.batterPosition = (PlayerPosition)position;
                newInfo.batterIndex = slotIndex;
            }
            newInfo.condition = condition;
            newInfo.staminaValue = staminaValue;
            return newInfo;
        }
        return null;
    }
}
