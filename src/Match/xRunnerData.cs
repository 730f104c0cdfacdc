using System;
using System.Collections.Generic;

namespace Match
{
    public class xRunnerData
    {
    }
}
