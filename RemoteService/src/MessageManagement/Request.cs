/*
 * Pairs an action name with a dictionary of request parameters.
 */
using System.Collections.Generic;

namespace MiriVia.MessageManagement
{
    public class Request
    {
        public string Action;
        public Dictionary<string, object> Params;
    }
}
