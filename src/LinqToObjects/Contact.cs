/*
 * Serializable holder of one contact name; Program passes lists of it to Serializer.
 */
using System;

namespace LinqToObjects
{
    [Serializable]
    class Contact
    {
        public string Name { get; set; }
    }
}
