using System.Linq;
using UnityEngine;
using Xunit;

// The club's community from the club house, over the club server: a member who logs in joins the
// club server, a manager writes notices, a member pages the club's feed and sees the line the club
// server pushes after a donation; an athlete's notice is refused.
public class ClubCommunityTests : ClubSceneTest
{
	static Net.NetworkManager net { get { return Singleton<Net.NetworkManager>.Inst; } }

	static ClubMainSceneUI House()
	{
		return Top<ClubMainScene>() != null ? Object.FindObjectOfType<ClubMainSceneUI>() : null;
	}

	internal static ClubCommunityBoxUI OpenCommunity()
	{
		House().OnClickCommunity();
		Assert.True(PlayerLoop.RunUntil(() => !Packet.IsLock(PROTOCOL_TYPE_CX.R_CLUB_COMMUNITY_INFO), 30f));
		return Object.FindObjectOfType<ClubCommunityBoxUI>();
	}

	// The texts the box shows (its notices and the feed lines of its page).
	internal static string[] Shown(ClubCommunityBoxUI box)
	{
		return box.GetComponentsInChildren<UILabel>().Where(l => l.gameObject.activeInHierarchy).Select(l => l.text).ToArray();
	}

	static bool Paged()
	{
		return PlayerLoop.RunUntil(() => !Packet.IsLock(PROTOCOL_TYPE_CX.R_CLUB_NEWSFEED_INFO), 30f);
	}

	static void Write(int slot, string text)
	{
		GameObject.Find("input_Notice[" + slot + "]").GetComponent<UIInput>().value = text;
		typeof(ClubCommunityBoxUI).GetMethod(slot == 0 ? "OnMainNotice" : "OnNotice_" + slot).Invoke(Object.FindObjectOfType<ClubCommunityBoxUI>(), null);
	}

	[Fact]
	public void AMemberLogsInThroughTheClubServerWritesNoticesAndSeesTheFeedLinePushedAfterADonation()
	{
		EnterSearch();
		Assert.False(net.Connected(SERVER_TYPE.CSERVER));			// no club, no club server
		Found("Rookies");
		Assert.True(PlayerLoop.RunUntil(() => net.Connected(SERVER_TYPE.CSERVER) && !Packet.IsLock(PROTOCOL_TYPE_CX.R_CLUB_USERJOIN), 30f));

		// the login of a member (the app started again): the club server's address, its user join,
		// then the main menu
		net.Disconnect(SERVER_TYPE.CSERVER);
		Login();
		Assert.True(net.Connected(SERVER_TYPE.CSERVER));
		Assert.False(Packet.IsLock(PROTOCOL_TYPE_CX.R_CLUB_USERJOIN));

		AppScene.Load(SceneType.ClubScene);
		Assert.True(PlayerLoop.RunUntil(() => House() != null, 30f));
		ClubCommunityBoxUI box = OpenCommunity();
		Assert.Contains(Manage.Utility.GetString(970129), Shown(box));		// no notice yet

		Write(0, "Practice on Sunday");
		Assert.True(PlayerLoop.RunUntil(() => Shown(box).Contains("Practice on Sunday"), 30f));
		Write(1, "Bring your gloves");
		Assert.True(PlayerLoop.RunUntil(() => Shown(box).Contains("Bring your gloves"), 30f));
		// a notice over 60 characters is refused by the box and not sent
		Write(2, new string('x', 61));
		Assert.False(Packet.IsLock(PROTOCOL_TYPE_CX.R_CLUB_REGIST_NOTICE));
		Assert.Equal(2, clubMgr.community.notice.Count);

		box.OnNewsFeedTab();
		Assert.True(Paged());
		Assert.Equal(2, Shown(box).Count(t => t == Manage.Utility.GetString(971009)));	// a line a notice
		House().OnClickDonate();
		string donated = string.Format("{0} donated 10,000 Gold.", Singleton<UserBase>.Inst.TeamName);
		Assert.True(PlayerLoop.RunUntil(() => Shown(box).Contains(donated), 30f));
		Assert.True(PlayerLoop.exceptionCount == 0, PlayerLoop.lastException?.ToString());
	}

	[Fact]
	public void AnAthleteIsRefusedANoticeAndPagesTheClubsFeedNewestFirst()
	{
		EnterSearch();
		Assert.True(PlayerLoop.RunUntil(() => clubMgr.searchInfo.lstResult.Count == 4, 30f));
		Join("Seoul Sluggers");
		Assert.True(PlayerLoop.RunUntil(() => House() != null && net.Connected(SERVER_TYPE.CSERVER) && !Packet.IsLock(PROTOCOL_TYPE_CX.R_CLUB_USERJOIN), 30f));

		// an athlete's box offers no notice to write; one sent anyway is refused
		ClubCommunityBoxUI box = OpenCommunity();
		Assert.Null(GameObject.Find("input_Notice[0]"));
		ClubInterface.OnWriteNotice(0, "We play hard");
		Assert.True(PlayerLoop.RunUntil(() => !Packet.IsLock(PROTOCOL_TYPE_CX.R_CLUB_REGIST_NOTICE), 30f));
		Assert.Equal(0, clubMgr.community.notice.Count);

		// the feed: the members' joins, a daily check that reaches a gift, a donation; five a page
		House().OnClickDailyCheck();
		Assert.True(PlayerLoop.RunUntil(() => clubMgr.dailyCheck.isCheck, 30f));
		House().OnClickDonate();
		Assert.True(PlayerLoop.RunUntil(() => !Packet.IsLock(PROTOCOL_TYPE.R_CLUB_MONEY_DONATION_INFO) && !Packet.IsLock(PROTOCOL_TYPE.R_CLUB_MONEY_DONATION), 30f));
		box.OnNewsFeedTab();
		Assert.True(Paged());
		ClubCommunityBoxUI.SetInfo info = ClubCommunityBoxUI.GetSetInfo();
		Assert.Equal(GameServer.GameServer.CLUB_FEED_PAGE_SIZE, clubMgr.community.newsfeed.Count);
		Assert.False(info.isLastPage);
		Assert.Contains(string.Format("{0} donated 10,000 Gold.", Singleton<UserBase>.Inst.TeamName), Shown(box));
		box.OnNextFeeds();
		Assert.True(Paged());
		Assert.Equal(1, info.newFeedPageNo);
		Assert.True(info.isLastPage);
		Assert.Contains("Seoul 1 joined the club.", Shown(box));
		box.OnPrevFeeds();
		Assert.True(Paged());
		Assert.Equal(0, info.newFeedPageNo);
		Assert.True(PlayerLoop.exceptionCount == 0, PlayerLoop.lastException?.ToString());
	}
}
