/*
 * Delegate type for a success callback that receives one EnvParams value.
 */
using Pfm680Driver.Data;

namespace Pfm680Driver.ActiveTasks
{
    public delegate void GetEnviromentParamsSuccessHandler(EnvParams envParams);
}
