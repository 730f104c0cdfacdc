/*
 * Plain holder for one mail entry's identifiers, attached item, count and remaining hours.
 */
using Manage;

public class MailData
{
    public int nMailUID; 
    public int nMailType;  
    public int nItemUID; 
    public int nItemCount; 
    public byte btConditionValue; 
    public short wRemainHour; 

    public MailData()
    {
    }
}
