using System;
using System.Collections.Generic;
using UnityEngine;

public class MissionDailyManager : Singleton<MissionDailyManager>
{
}
