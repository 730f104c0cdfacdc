/*
 * Holds one mail list reply. totalCount is the server's total, while mails holds only the entries
 * added from this reply, with nulls skipped, so count can be below totalCount.
 */
using System.Collections.Generic;

namespace Net
{
    /// <summary>
    /// 우편 목록 응답 : 전체 우편 수와 이번에 받은 우편들
    /// </summary>
    public class MailRecvInfo
    {
        public int totalCount { get; private set; }
        public List<MailData> mails { get; private set; }

        public MailRecvInfo(int totalCount, int count)
        {
            this.totalCount = totalCount;
            // count only sets the initial capacity; the list starts empty.
            mails = new List<MailData>(count);
        }

        public int count { get { return mails.Count; } }

        public void Add(MailData data)
        {
            if (data != null)
                mails.Add(data);
        }
    }
}
