/*
 * Wraps a field whose value is itself a stored object. The value becomes a nested
 * GenericObjectDataModel, so the object tree can be shown level by level.
 */
using Db4objects.Db4o.Reflect;
using Db4objects.Db4o.Reflect.Generic;

namespace TEAM.Db4oManagementStudio.View.Model
{
    public class GenericObjectComplexFieldDataModel : GenericObjectFieldDataModelBase
    {
        protected GenericObjectDataModel ValueInternal;

        public GenericObjectComplexFieldDataModel(GenericObject source, IReflectField genericField)
            : base(source, genericField)
        {
            ValueInternal = new GenericObjectDataModel((GenericObject)genericField.Get(source));
        }

        public GenericObjectDataModel Value
        {
            get { return ValueInternal; }
            set { Assign(value, ref ValueInternal, () => Value); }
        }


    }
}
