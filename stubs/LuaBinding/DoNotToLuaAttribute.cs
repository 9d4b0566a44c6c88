// Marker of a Lua binding generator: members carrying it stay out of the Lua bindings, which are not built here.
using System;

[AttributeUsage(AttributeTargets.All)]
public class DoNotToLuaAttribute : Attribute
{
}
