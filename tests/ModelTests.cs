/*
 * Stores a Person with a nested Address in a fresh db4o file under foreign class names, then
 * reopens the file without those aliases so the objects come back as GenericObjects. Each test
 * then runs the view models over that person: type filtering, field display, and in-place editing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Db4objects.Db4o;
using Db4objects.Db4o.Config;
using Db4objects.Db4o.Reflect.Generic;
using TEAM.Db4oManagementStudio.View.Model;
using Xunit;

namespace TEAM.Db4oManagementStudio.View.Tests
{
    public class Address
    {
        public string City;
    }

    public class Person
    {
        public string Name;
        public int Age;
        public string Note;
        public Address Home;
    }

    /// <summary>
    /// Stores objects under the class names of another program, so that reopening the file
    /// without those classes gives GenericObjects, as the program sees them.
    /// </summary>
    public class ModelTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so the new GUID gives each test its own
        /// file.
        /// </summary>
        private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".yap");
        private readonly IObjectContainer container;
        private readonly GenericObject person;

        public ModelTests()
        {
            var configuration = Db4oEmbedded.NewConfiguration();
            // The stored class name becomes "Shop.Person, Shop" while the local Person type
            // supplies the fields.
            configuration.Common.AddAlias(new TypeAlias("Shop.Person, Shop", typeof(Person).FullName + ", " + typeof(Person).Assembly.GetName().Name));
            configuration.Common.AddAlias(new TypeAlias("Shop.Address, Shop", typeof(Address).FullName + ", " + typeof(Address).Assembly.GetName().Name));
            // Disposing the writer closes the file before it is reopened below.
            using (var writer = Db4oEmbedded.OpenFile(configuration, path))
            {
                writer.Store(new Person { Name = "Ann", Age = 42, Home = new Address { City = "Oslo" } });
            }

            // A new configuration has no aliases, so the stored names match no local class.
            container = Db4oEmbedded.OpenFile(Db4oEmbedded.NewConfiguration(), path);
            // An unconstrained query returns every stored object, including the Address, so the
            // person is picked by its stored class name.
            person = container.Query().Execute().Cast<GenericObject>()
                .Single(o => o.GetGenericClass().GetName() == "Shop.Person, Shop");
        }

        public void Dispose()
        {
            container.Close();
            File.Delete(path);
        }

        /// <summary>
        /// Null or empty matches everything, and ";"-separated parts match by substring, ignoring
        /// case and surrounding spaces. A filter made only of empty parts matches nothing.
        /// </summary>
        [Theory]
        [InlineData(null, true)]
        [InlineData("", true)]
        [InlineData("order; SHOP.PERSON", true)]
        [InlineData("erso", true)]
        [InlineData(";;", false)]
        [InlineData("order;invoice", false)]
        public void TypeFilterMatchesClassNames(string typeFilter, bool expected)
        {
            var query = new QueryDataModel { TypeFilter = typeFilter };

            Assert.Equal(expected, query.Matches(person));
        }

        [Fact]
        public void ResultShowsTypeFieldsAndSubObjects()
        {
            var model = new GenericObjectDataModel(person);
            var fields = model.Fields.ToDictionary(f => f.Name);

            Assert.Equal("Shop.Person, Shop", model.TypeName);
            Assert.Equal("Ann", ((GenericObjectSimpleFieldDataModel)fields["Name"]).Value);
            Assert.Equal("42", ((GenericObjectSimpleFieldDataModel)fields["Age"]).Value);
            // Note was never set, so its null value shows as "<NULL>".
            Assert.Equal("<NULL>", ((GenericObjectSimpleFieldDataModel)fields["Note"]).Value);
            var home = (GenericObjectComplexFieldDataModel)fields["Home"];
            Assert.Equal("Shop.Address, Shop", home.Value.TypeName);
            // Address has a single field, so Single holds.
            Assert.Equal("Oslo", ((GenericObjectSimpleFieldDataModel)home.Value.Fields.Single()).Value);
        }

        [Fact]
        public void EditInPlaceWritesTheObjectAndNotifies()
        {
            var fields = new GenericObjectDataModel(person).Fields
                .OfType<GenericObjectSimpleFieldDataModel>().ToDictionary(f => f.Name);
            var name = fields["Name"];
            var changed = new List<string>();
            name.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            // The setter writes into the GenericObject itself and raises PropertyChanged once, for
            // "Value".
            name.Value = "Bob";

            Assert.Equal("Bob", name.GenericField.Get(person));
            Assert.Equal(new[] { "Value" }, changed);

            // The text "43" is converted to the field's int type before it is written.
            fields["Age"].Value = "43";

            Assert.Equal(43, fields["Age"].GenericField.Get(person));
        }
    }
}
