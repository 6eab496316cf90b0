using System;

namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// Fábrica de plantillas de vista de informes.
    /// </summary>
    public class QueryViewTemplateCreator
    {

        public static QueryTemplateCore Create(Type templateType, Type genericType)
        {
            // templateType must be an open generic type with one parameter, or MakeGenericType
            // throws.
            var type = templateType.MakeGenericType(genericType);

            // Yields null when the constructed type does not derive from QueryTemplateCore.
            var templateTypeOf = Activator.CreateInstance(type) as QueryTemplateCore;

            return templateTypeOf;
        }
    }
}
