/*
 * Saves a list of contacts to a file with BinaryFormatter and reads it back, showing serialization
 * errors in a message box instead of throwing them. Reading installs a nested binder that resolves
 * and checks each type the stream names, so only types from the contact assembly and a narrow set
 * of core framework types can be created. Serialize writes the file format that Deserialize
 * expects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Windows.Forms;


namespace LinqToObjects
{
    class Serializer
    {
        public static void Serialize(string strPath, List<Contact> contacts)
        {
            FileStream fs = new FileStream(strPath, FileMode.OpenOrCreate);
            BinaryFormatter formatter = new BinaryFormatter();
            try
            {
                formatter.Serialize(fs, contacts);
                fs.Close();
            }
            catch (SerializationException err)
            {
                MessageBox.Show(err.Message + ": " + err.StackTrace, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public static List<Contact> Deserialize(string strPath)
        {
            FileStream fs = new FileStream(strPath, FileMode.Open);
            // Starts as an empty list, so the failure path returns an empty list rather than null.
            List<Contact> contacts = new List<Contact>();

            try
            {
                BinaryFormatter formatter = new BinaryFormatter();
                // The binder has to be set before Deserialize runs so that every type lookup goes
                // through the check.
                formatter.Binder = new ContactBinder();

                contacts = (List<Contact>)formatter.Deserialize(fs);
                fs.Close();

                return contacts;
            }
            catch (SerializationException err)
            {
                MessageBox.Show(err.StackTrace, err.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return contacts;
            }
        }

        // Restricts deserialization to the contact types and plain framework types.
        private sealed class ContactBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Passing false makes an unknown type come back as null, which is then rejected
                // below.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowed(type))
                    throw new SerializationException("Unexpected type in contact file: " + typeName);
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                // Generic arguments are checked recursively: for List<Contact>, Contact passes,
                // then List<T> passes because it is in the core assembly under
                // System.Collections.Generic.
                if (type.IsGenericType && !type.GetGenericArguments().All(IsAllowed))
                    return false;
                if (type.Assembly == typeof(Contact).Assembly)
                    return true;
                // Types from any other assembly, and all delegate types, are rejected.
                if (type.Assembly != typeof(object).Assembly || typeof(Delegate).IsAssignableFrom(type))
                    return false;
                // These types live in the System namespace, so they must be excluded by name
                // before the namespace test.
                if (type.FullName == "System.DelegateSerializationHolder" || type.FullName == "System.UnitySerializationHolder")
                    return false;
                return type.Namespace == "System" || type.Namespace == "System.Collections.Generic";
            }
        }
    }
}
