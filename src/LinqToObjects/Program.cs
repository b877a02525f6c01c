/*
 * Saves command-line names as contacts to a file, then prints the names read back from it.
 */
using System;
using System.Linq;

namespace LinqToObjects
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // With "f Ann Bob", Ann and Bob are saved to f first; a lone path only reads, and no
            // arguments makes args[0] throw.
            if (args.Length > 1)
                Serializer.Serialize(args[0], args.Skip(1).Select(name => new Contact { Name = name }).ToList());
            foreach (Contact contact in Serializer.Deserialize(args[0]))
                Console.WriteLine(contact.Name);
        }
    }
}
