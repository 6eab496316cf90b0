using System.Linq;
using System.Reflection;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core.Application;

namespace Fendezo.Muitine.Core.Parameters
{
    /// <summary>
    /// The program's parameters as they are kept in the database.
    /// </summary>
    public static class MuitineParameterStorage
    {
        /// <summary>
        /// Gives every parameter of the modules its kept value again, dropping what is held in
        /// memory only.
        /// </summary>
        public static void RestoreParameters()
        {
            var modules = MuitineApplication.Environment?.Modules;
            if (modules == null)
                return;
            foreach (var module in modules.List)
            {
                var parameters = module.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(property => property.GetIndexParameters().Length == 0 && property.PropertyType.IsGenericType
                        && property.PropertyType.GetGenericTypeDefinition() == typeof(ParameterEngineCore<>));
                foreach (var property in parameters)
                {
                    var parameter = property.GetValue(module, null);
                    parameter?.GetType().GetMethod(nameof(ParameterEngineCore<object>.Load)).Invoke(parameter, null);
                }
            }
        }
    }
}
