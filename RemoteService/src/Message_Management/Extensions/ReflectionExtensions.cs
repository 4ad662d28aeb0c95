/*
 * Type checks that classify values: the Type overload counts short, int, long and any enum as a
 * number. The CType overload counts only those three integer types and has a separate enum test.
 */
using System;
using Crestron.SimplSharp.Reflection;

namespace MiriVia.Message_Management.Extensions
{
    public static class TypeExtension
    {
        public static bool IsANumber(this CType type)
        {
            if (type == typeof (short) || type == typeof (int) || type == typeof (long)) return true;
            else return false;
        }

        public static bool IsANumber(this Type type)
        {
            if (type == typeof (short) || type == typeof (int) || type == typeof (long) || type.BaseType == typeof (Enum))
                return true;
            else return false;
        }

        public static bool IsAnEnum(this CType type)
        {
            if (type.BaseType == typeof (Enum)) return true;
            else return false;
        }
    }
}
