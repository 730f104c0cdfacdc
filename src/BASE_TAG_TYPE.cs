/*
 * Base tag phases with fixed values; Base_Tag_None aliases None, both zero, so they compare equal.
 */
using UnityEngine;

public enum BASE_TAG_TYPE
{
    None = 0,
    Base_Tag_None = None,

    Base_Tag_Action_Start = 1,
    Base_Tag_Wait = 2,              //기다린다
    Base_Tag = 3,                   //태그를 시도한다!
    Base_Tag_Cancel = 4,            //태그를 그만둔다
}
