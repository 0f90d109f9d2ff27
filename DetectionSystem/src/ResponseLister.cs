/*
 * Adapts IServerCallback to three public delegate fields. Each callback forwards its arguments to
 * the matching success, error or failure handler and does nothing when that handler is unassigned,
 * so callers set only the handlers they need.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BasicModule;
namespace DetectionSystem
{

    public class ResponseLister : IServerCallback
    {
        public delegate void ResponseSuccessHandler(object response,Dictionary<String, object> parames);

        public delegate void ResponseErrorHandler(string errorCode, string errorMg, Dictionary<String, object> parames);

        public delegate void ResponseFailHandler(Dictionary<String, object> parames);

        /// <summary>
        /// These are plain public delegate fields: assigning with = replaces any earlier handler,
        /// and += chains several handlers.
        /// </summary>
        public ResponseSuccessHandler ResponseSuccess;
        public ResponseErrorHandler ResponseError;
        public ResponseFailHandler ResponseFail;
        public void CallBackCorrect(object response, Dictionary<string, object> parames)
        {
            if (ResponseSuccess!=null)
            {
                ResponseSuccess(response,parames);
            }
        }

        public void CallBackInCorrect(string errorCode, string errorMg, Dictionary<string, object> parames)
        {
            if (ResponseError!=null)
            {
                ResponseError(errorCode, errorMg,parames);
            }
        }

        public void CallBackFail(Dictionary<string, object> parames)
        {
            if (ResponseFail != null)
            {
                ResponseFail(parames);
            }
        }
    }
}
