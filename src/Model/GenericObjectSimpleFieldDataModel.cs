/*
 * Shows a field that holds a plain value as text, and writes edited text back into the in-memory
 * object after converting it to the field's declared .NET type.
 */
using System;
using Db4objects.Db4o.Reflect;
using Db4objects.Db4o.Reflect.Net;
using Db4objects.Db4o.Reflect.Generic;

namespace TEAM.Db4oManagementStudio.View.Model
{
    public class GenericObjectSimpleFieldDataModel : GenericObjectFieldDataModelBase
    {
        protected string ValueInternal;

        public GenericObjectSimpleFieldDataModel(GenericObject source, IReflectField genericField)
            : base(source, genericField)
        {
            var value = genericField.Get(source);
            if (value != null)
            {
                // The text is captured once here; later changes to the object's field do not show
                // in Value.
                ValueInternal = value.ToString();
            }
        }

        public string Value
        {
            get
            {
                // A null field value is shown as the literal text <NULL>.
                return ValueInternal ?? "<NULL>";
            }
            set
            {
                Assign(value, ref ValueInternal, () => Value);
                // Writes the text, converted to the field's type, into the in-memory object; this
                // happens even when Assign found no change.
                GenericField.Set(Source, Convert.ChangeType(value, NetReflector.ToNative(GenericField.GetFieldType())));
            }
        }


    }
}
