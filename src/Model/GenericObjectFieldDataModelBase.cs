/*
 * Holds what every field row needs: the owning object, the reflected field, the field's name and
 * its type name. Subclasses add a Value and rely on Source and GenericField being set here,
 * because reading and writing the field goes through GenericField with Source as the target.
 */
using Db4objects.Db4o.Reflect;
using Db4objects.Db4o.Reflect.Generic;

namespace TEAM.Db4oManagementStudio.View.Model
{
    public class GenericObjectFieldDataModelBase : DataModelBase
    {
        protected GenericObject SourceInternal;
        protected IReflectField GenericFieldInternal;
        protected string NameInternal;
        protected string TypeNameInternal;

        public GenericObjectFieldDataModelBase(GenericObject source, IReflectField genericField)
        {
            Source = source;
            GenericField = genericField;
            Name = genericField.GetName();

            var reflectClass = genericField.GetFieldType();
            // When the reflector reports no field type, TypeName is left null instead of failing.
            if (reflectClass != null)
            {
                TypeName = reflectClass.GetName();
            }
        }
        public GenericObject Source
        {
            get { return SourceInternal; }
            set { Assign(value, ref SourceInternal, () => Source); }
        }

        public IReflectField GenericField
        {
            get { return GenericFieldInternal; }
            set { Assign(value, ref GenericFieldInternal, () => GenericField); }
        }

        public string Name
        {
            get { return NameInternal; }
            set { Assign(value, ref NameInternal, () => Name); }
        }

        public string TypeName
        {
            get { return TypeNameInternal; }
            set { Assign(value, ref TypeNameInternal, () => TypeName); }
        }
    }
}
