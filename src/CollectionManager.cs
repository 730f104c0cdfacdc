using System;
using System.Collections.Generic;
using UnityEngine;

public class CollectionManager : Singleton<CollectionManager>
{
}
