using System;
using System.Collections.Generic;
using UnityEngine;

public class ClubNoticeManager : Singleton<ClubNoticeManager>
{
}
