/*
 * Three possible results; Success comes first and is the default value.
 */
using UnityEngine;

namespace PELSALIA.Millennium
{
    public enum MarchValidateResult
    {
        Success,
        Fail,
        Incomplete
    }

}
