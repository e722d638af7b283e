/*
 * Custom attribute that attaches a display name to any kind of member and is compared by that
 * name. Two instances are equal when their names match, the hash follows the name, and an instance
 * counts as the default when its name equals Default's empty string. GetFieldFlag reads the
 * attribute back from a property.
 */
using System;
using System.Reflection;

[AttributeUsage(AttributeTargets.All)]
public class DisplayNameAttribute : System.Attribute
{
    public static readonly DisplayNameAttribute Default = new DisplayNameAttribute();

    string mDisplayeName;
    public DisplayNameAttribute()
        : this(string.Empty)
    {
    }

    public DisplayNameAttribute(string displayName)
    {
        mDisplayeName = displayName;
    }

    public override bool Equals(object obj)
    {
        if (obj == this)
        {
            return true;
        }
        DisplayNameAttribute other = obj as DisplayNameAttribute;
        return (other != null) && (other.DisplayName == this.DisplayName);
    }

    public override int GetHashCode()
    {
        return this.DisplayName.GetHashCode();
    }
    public override bool IsDefaultAttribute()
    {
        return this.Equals(DisplayNameAttribute.Default);
    }

    public virtual string DisplayName
    {
        get
        {
            return this.mDisplayeName;
        }
    }


    public static DisplayNameAttribute GetFieldFlag(PropertyInfo pro)
    {
        // Inherit is false, so only attributes declared on the property itself count; the first
        // match is returned, or null when there is none.
        object[] atts = pro.GetCustomAttributes(typeof(DisplayNameAttribute), false);
        if (atts.Length > 0)
        {
            DisplayNameAttribute attr = (DisplayNameAttribute)atts[0];
            return attr;
        }

        return null;
    }
} 
