/*
 * Computes a volume reading from a sampled volume-time curve through a lazily created shared
 * instance.
 */
using System.Linq;


namespace BasicModule.Device
{
    /// <summary>
    /// Pfm数据管理类
    /// </summary>
    public class PfmDataManager
    {
        private static PfmDataManager _pfmDataManager;

        public static PfmDataManager GetInstance()
        {
            if (_pfmDataManager == null)
            {
                _pfmDataManager = new PfmDataManager();
            }

            return _pfmDataManager;
        }

        /// <summary>
        /// 获得Fev3
        /// </summary>
        /// <param name="vtCurve"></param>
        /// <param name="vexp"></param>
        /// <returns></returns>
        public int GetFev3(int[] vtCurve, int vexp)
        {
            int result = 0;

            if (vtCurve != null && vexp > 0)
            {
                int reachedVexp = 0;
                int time = 0;
                for (int i = 0; i < vtCurve.Length; i++)
                {
                    int volume = vtCurve[i];
                    if (i < 100)
                    {
                        time += 20;
                    }
                    else
                    {
                        time += 40;
                    }

                    if (reachedVexp == 0 && volume >= vexp)
                    {
                        reachedVexp = 1;
                        time = 0;
                    }

                    if (time >= 3000)
                    {
                        result = volume;
                        break;
                    }
                }

                // Covers curves too short to hit 3000, and also a found volume of 0. Both return
                // the curve's maximum.
                if (result == 0 && vtCurve.Length > 0)
                {
                    result = vtCurve.Max();
                }
            }

            return result;
        }
    }
}
