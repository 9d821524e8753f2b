/*
 * Turns one stored db4o object into a displayable model: its class name plus one field model for
 * each declared field. A field whose value is itself an object becomes a complex field model,
 * which builds its own GenericObjectDataModel, so an object graph becomes a tree of these models.
 * Any other value becomes a simple field model shown as text. The Source object is kept so that
 * edits made through the field models can later be stored back.
 */
using System.Collections.Generic;
using Db4objects.Db4o.Reflect;
using Db4objects.Db4o.Reflect.Generic;

namespace TEAM.Db4oManagementStudio.View.Model
{
    /// <summary>
    /// Contains an object of GenericObject and computes the properties to
    /// present in a data grid.
    /// </summary>
    public class GenericObjectDataModel : DataModelBase
    {
        protected GenericObject SourceInternal;
        protected string TypeNameInternal;
        protected readonly IList<GenericObjectFieldDataModelBase> FieldsInternal;

        public GenericObjectDataModel(GenericObject genericObject)
        {
            Source = genericObject;
            TypeName = genericObject.GetGenericClass().GetName();

            FieldsInternal = new List<GenericObjectFieldDataModelBase>();
            // The kind of each field is chosen from its value at construction time; a null value
            // is not a GenericObject, so it becomes a simple field.
            foreach (var gf in genericObject.GetGenericClass().GetDeclaredFields())
            {
                var gfValue = gf.Get(genericObject);

                // What is it, simple value or complex?
                if (gfValue is GenericObject)
                {
                    // Complex value.
                    FieldsInternal.Add(new GenericObjectComplexFieldDataModel(genericObject, gf));
                }
                else
                {
                    // Simple value.
                    FieldsInternal.Add(new GenericObjectSimpleFieldDataModel(genericObject, gf));
                }
            }
        }

        public GenericObject Source
        {
            get
            {
                return SourceInternal;
            }
            set
            {
                Assign(value, ref SourceInternal, () => Source);
            }
        }

        public string TypeName
        {
            get
            {
                return TypeNameInternal;
            }
            set
            {
                Assign(value, ref TypeNameInternal, () => TypeName);
            }
        }

        public IEnumerable<GenericObjectFieldDataModelBase> Fields
        {
            get
            {
                return FieldsInternal;
            }
        }
    }
}
