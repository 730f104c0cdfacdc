using System;
using System.Collections.Generic;
using UnityEngine;

public class MissionPackageManager : Singleton<MissionPackageManager>
{
}
