namespace FolderSelect
{
    using System;
    using System.Reflection;

    /// <summary>
    /// Reaches the non-public types and members of one assembly (here System.Windows.Forms) by
    /// name. Type names are given relative to the assembly's namespace, with nested types after a
    /// dot, for example "FileDialogNative.IFileDialog".
    /// </summary>
    public class Reflector
    {
        private const BindingFlags ANYMEMBER = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        private string m_ns;
        private Assembly m_asmb;

        public Reflector(string ns)
        {
            m_ns = ns;
            foreach (Assembly asmb in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asmb.GetName().Name == ns)
                {
                    m_asmb = asmb;
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the type, or null when the assembly does not hold it.
        /// </summary>
        public Type GetType(string typeName)
        {
            string[] names = typeName.Split('.');
            Type type = m_asmb.GetType(m_ns + "." + names[0]);
            for (int i = 1; i < names.Length && type != null; ++i)
                type = type.GetNestedType(names[i], BindingFlags.NonPublic | BindingFlags.Public);

            return type;
        }

        public object New(string name, params object[] parameters)
        {
            Type type = GetType(name);
            foreach (ConstructorInfo ci in type.GetConstructors(ANYMEMBER))
            {
                if (ci.GetParameters().Length == parameters.Length)
                    return ci.Invoke(parameters);
            }
            return null;
        }

        public object Call(object obj, string func, params object[] parameters)
        {
            return CallAs2(obj.GetType(), obj, func, parameters);
        }

        public object CallAs(Type type, object obj, string func, params object[] parameters)
        {
            return CallAs2(type, obj, func, parameters);
        }

        /// <summary>
        /// Takes the argument array itself, so that out and ref results are found in it afterwards.
        /// </summary>
        public object CallAs2(Type type, object obj, string func, object[] parameters)
        {
            MethodInfo methInfo = type.GetMethod(func, ANYMEMBER);
            return methInfo.Invoke(obj, parameters);
        }

        public object GetEnum(string typeName, string name)
        {
            Type type = GetType(typeName);
            FieldInfo fieldInfo = type.GetField(name);
            return fieldInfo.GetValue(null);
        }
    }
}
