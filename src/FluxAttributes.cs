/*
 * Marks action types as System or User through an attribute; IsSystem reads it at runtime and
 * returns false for any action type without the attribute or tagged User.
 */
using System;

public class FluxAttributes
{
    
    public enum TagTypes
    {
        System,
        User
        
    }

    public class FluxTag : Attribute
    {
        public TagTypes Tag { get; set; }
    }
}
public static class FluxActionsExtensions
{
    public static bool IsSystem(this IAction target)
    {
        if (!Attribute.IsDefined(target.GetType(), typeof(FluxAttributes.FluxTag))) return false;
        var attr = Attribute.GetCustomAttribute(target.GetType(), typeof(FluxAttributes.FluxTag)) as FluxAttributes.FluxTag;
        return attr != null && attr.Tag == FluxAttributes.TagTypes.System;
    }
}
