/*
 * Holds the user's type filter and tests loaded objects against it; the database query itself is
 * left unconstrained.
 */
using System;
using Db4objects.Db4o;
using Db4objects.Db4o.Query;
using Db4objects.Db4o.Reflect.Generic;

namespace TEAM.Db4oManagementStudio.View.Model
{
    public class QueryDataModel : DataModelBase
    {
        protected string TypeFilterInternal;

        public string TypeFilter
        {
            get { return TypeFilterInternal; }
            set { Assign(value, ref TypeFilterInternal, () => TypeFilter); }
        }


        public bool Matches(GenericObject genericObject)
        {
            bool match = string.IsNullOrEmpty(TypeFilter);

            if(!match){
                // Spaces are removed, case is ignored and entries are split on semicolons; an
                // empty entry, such as one from a trailing ';', matches nothing. Example: "Person;
                // Order" becomes person and order, and a class named Shop.Person matches by
                // substring.
                var types = TypeFilter.Replace(" ", "").ToLower().Split(';');
                var objectTypeName = genericObject.GetGenericClass().GetName().ToLower();
                for (int i = 0; i < types.Length && !match; i++)
                {
                    if (types[i].Length > 0 && objectTypeName.Contains(types[i]))
                        match = true;
                }
            }
            return match;
        }

        public IQuery GetQuery(IObjectContainer objectContainer)
        {
            return objectContainer.Query();
        }
    }
}
