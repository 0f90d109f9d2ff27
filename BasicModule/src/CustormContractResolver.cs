/*
 * A Newtonsoft.Json contract resolver that renames serialized members through ToolManager helpers,
 * keeping or dropping listed names. For each member, CreateProperty checks the ignore list first,
 * then the discard list, then applies the naming scheme chosen by _type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json;
using System.Reflection;
using Tool;

namespace BasicModule
{
    public class CustormContractResolver : DefaultContractResolver
    {
        /// <summary>
        /// Names that keep default naming. These are checked before _discards, so a name in both
        /// lists is kept.
        /// </summary>
        private List<string> _ignores;
        private List<string> _discards;
        /// <summary>
        /// 0 renames via GetAppendColumnName and 1 via GetAttributesName; any other value keeps the
        /// default name.
        /// </summary>
        private int _type;
        /// <summary>
        /// Where the JSON comes from: FromServer names are snake_case (type 0).
        /// </summary>
        public enum DataType
        {
            FromServer = 0
        }

        public CustormContractResolver(int type = 0)
        {
            _type = type;
        }

        public CustormContractResolver(DataType type) : this((int)type)
        {
        }

        public CustormContractResolver(List<string> ignores, List<string> discards, int type = 0)
        {
            _type = type;
            _ignores = ignores;
            _discards = discards;
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty property = base.CreateProperty(member, memberSerialization);

            if (_ignores != null && _ignores.Count > 0)
            {
                if (_ignores.Contains(member.Name))
                {
                    // Builds a fresh default property, so this member skips any renaming.
                    return base.CreateProperty(member, memberSerialization);
                }
            }

            if (_discards != null && _discards.Count > 0)
            {
                if (_discards.Contains(member.Name))
                {
                    // Returns null instead of a property for names in the discard list.
                    return null;
                }
            }

            if (_type == 0)
            {
                property.PropertyName = ToolManager.GetAppendColumnName(member.Name);
            }
            else if (_type == 1)
            {
                property.PropertyName = ToolManager.GetAttributesName(member.Name);
            }
            return property;
        }
    }
}
