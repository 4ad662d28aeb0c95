/*
 * Holds the two type-name strings "number" and "string" as instance fields.
 */
namespace MiriVia.Room
{
    class RangeValueTypes
    {
        internal string NumberType = "number";
        internal string StringType = "string";
    }
}
