/*
 * Checks that Serializer keeps contacts in order and yields nothing for a file holding other
 * serialized types.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Xunit;

namespace LinqToObjects.Tests
{
    public class SerializerTests
    {
        [Fact]
        public void SavesAndLoadsContactsInOrder()
        {
            string path = Path.GetTempFileName();
            Serializer.Serialize(path, new List<Contact> { new Contact { Name = "Ann" }, new Contact { Name = "Bob" } });
            // The names are compared as a sequence, so Ann must still come before Bob.
            Assert.Equal(new[] { "Ann", "Bob" }, Serializer.Deserialize(path).Select(contact => contact.Name));
        }

        [Fact]
        public void RefusesFileWithOtherTypes()
        {
            string path = Path.GetTempFileName();
            // Writes a BinaryFormatter file whose only element is an ArrayList, not a Contact.
            using (FileStream fs = File.Create(path))
                new BinaryFormatter().Serialize(fs, new List<object> { new ArrayList() });
            // Every 500 ms this closes the first open form, so a window shown during Deserialize
            // cannot stall the test.
            Timer timer = new Timer { Interval = 500 };
            timer.Tick += (sender, e) => { if (Application.OpenForms.Count > 0) Application.OpenForms[0].Close(); };
            timer.Start();
            Assert.Empty(Serializer.Deserialize(path));
            timer.Stop();
        }
    }
}
