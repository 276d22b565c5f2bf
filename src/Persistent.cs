/*
 * Marker attribute with no members that can be placed only on fields.
 */
using System;

[AttributeUsage(AttributeTargets.Field)]
public class Persistent : Attribute
{

}
