/*
 * Property attribute that carries an enum type; the constructor throws unless the given type's
 * direct base type is System.Enum.
 */
using System;
using UnityEngine;

namespace Beldaria.PropertyAttributes
{
    public class EnumAsStringAttribute : PropertyAttribute
    {
        public Type EnumType;

        public EnumAsStringAttribute(Type enumType)
        {
            if (enumType.BaseType != typeof(Enum))
            {
                throw new InvalidOperationException("The provided type is not an enum!");
            }
            this.EnumType = enumType;
        }
    }
}
