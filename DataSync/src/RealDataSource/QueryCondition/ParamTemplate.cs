/*
 * Stands for one argument of an intercepted method call, chosen by position, so a query condition
 * can be built once and filled in per call. The current call is kept in a static thread-local, so
 * every template on a thread reads from the same call and threads do not see each other's calls.
 * MethodCall must be set before Value or ToString give an argument.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;

namespace DataSync.RealDataSource.QueryCondition
{
    class ParamTemplate
    {
        public ParamTemplate(int paramIndex)
        {
            this.ParameterIndex = paramIndex;
        }

        public int ParameterIndex { get; set; }

        public IMethodCallMessage MethodCall
        {
            set
            {
                // Assigning null clears the current thread's call, after which Value returns null.
                if (value == null)
                {
                    _methodCall.Remove();
                }
                else
                {
                    _methodCall.Value = value;
                }
            }
        }

        public Object Value
        {
            get
            {
                if (_methodCall.Value == null)
                {
                    return null;
                }
                return _methodCall.Value.GetArg(ParameterIndex);
            }
        }

        public override string ToString()
        {
            // Renders the current argument as a SQL literal, for example a string argument in
            // quotes.
            return Value2SqlUtils.Value2Sql(Value);
        }

        private static CleanableThreadLocal<IMethodCallMessage> _methodCall = new CleanableThreadLocal<IMethodCallMessage>();
    }
}
