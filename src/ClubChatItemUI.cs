using UnityEngine;

/// <summary>
/// One line of the club community: a notice line (text and writer) or a news feed entry (its
/// coloured text), each with its date.
/// </summary>
public class ClubChatItemUI : UIBase
{
	[SerializeField] UILabel	label_Desc;
	[SerializeField] UILabel	label_Writer;
	[SerializeField] UILabel	label_Date;

	public void Apply(Club.Board.Line line)
	{
		if (line == null) return;
		UIUtil.SetLabel(label_Desc, line.desc);
		UIUtil.SetLabel(label_Writer, line.writer);
		UIUtil.SetLabel(label_Date, line.regDate.ToString("yyyy.MM.dd"));
	}

	public void Apply(Club.NewsFeeds.Feed feed)
	{
		if (feed == null) return;
		UIUtil.SetLabel(label_Desc, feed.GetColorString());
		UIUtil.SetLabel(label_Writer, feed.who);
		UIUtil.SetLabel(label_Date, feed.GetDateString());
	}
}
