/*
 * Reads the ActType that a class declares through this attribute, so any object's act type can be
 * looked up from its runtime type.
 */
using System;
using UnityEngine;

namespace SelveVia
{
    public class ActTypeNameAttribute : Attribute
    {
        private ActType m_ActType;

        public ActTypeNameAttribute(ActType type)
        {
            m_ActType = type;
        }

        public ActType ActTypeName
        {
            get { return m_ActType; }
        }

        public static ActType GetTypeFlag(object obj)
        {
            return getTypeFlagByType(obj.GetType());
        }

        public static ActType getTypeFlagByType(Type pro)
        {
            // Attributes inherited from base classes are not searched, only the first match
            // counts, and a type without the attribute gives ActType.None.
            ActTypeNameAttribute[] nameAttr =
                Attribute.GetCustomAttributes(pro, typeof(ActTypeNameAttribute), false) as ActTypeNameAttribute[];
            if (nameAttr != null && nameAttr.Length > 0)
            {
                return nameAttr[0].ActTypeName;
            }

            return ActType.None;
        }
    }
}
