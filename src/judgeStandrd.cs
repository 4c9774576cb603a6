/*
 * Four ranked grades, OK at 0 rising through SLIGHT and MEDIUM to SERIOUS at 3.
 */
using Newtonsoft.Json;

namespace TorleRo
{
    enum judgeStandrd
    {
        OK = 0,
        SLIGHT = 1,
        MEDIUM = 2,
        SERIOUS = 3,
    }
}
