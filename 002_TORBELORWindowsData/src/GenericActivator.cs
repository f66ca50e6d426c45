/*
 * Creates an instance of a generic type definition closed over type arguments known only at run
 * time, typed as a contract the closed type implements.
 */
using System;

namespace TORBELOR.Windows.Data
{
    internal static class GenericActivator<T>
    {
        public static T CreateInstance(Type genericTypeDefinition, params Type[] typeArguments)
        {
            return (T)Activator.CreateInstance(genericTypeDefinition.MakeGenericType(typeArguments));
        }
    }
}
