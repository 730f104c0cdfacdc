/*
 * Adds nothing to UIBase; club history looks it up on each pooled row and calls Init.
 */
using UnityEngine;

public class ClubHistoryRankItemUI : UIBase
{
}
