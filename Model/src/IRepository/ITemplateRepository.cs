/*
 * Declares writes for Template and two list reads returning object elements, filtered by type
 * alone or by type with content; all parameters are strings.
 */
using DataSync.Attribute;
using DataSync.DataSource;
using System.Collections.Generic;

namespace Model.IRepository
{
    [Repository(typeof(Template))]
    public interface ITemplateRepository
    {
        int AddTemplate(Template model);

        int UpdateTemplate(Template model);

        int DeleteTemplate(Template model);

        List<object> GetTemplatesByType(string type);

        List<object> GetTemplatesByTypeAndContent(string type, string content);
    }
}
