using System;
using System.Globalization;

/// <summary>
/// Handle of an object that the native engine owns (a media, track, mixer, keyframe, marker, effect ...).
/// The default value is the null handle; -1 stands for the main timeline.
/// </summary>
public readonly struct ObjectId : IEquatable<ObjectId>, IComparable<ObjectId>
{
    private readonly long _value;

    /// <summary>
    /// The null handle: no object.
    /// </summary>
    public static ObjectId Null => default;

    /// <summary>
    /// The null handle: no object. Same as <see cref="Null"/>.
    /// </summary>
    public static ObjectId NullObjectId => default;

    /// <summary>
    /// The handle that stands for the main timeline (markers and parameters that belong to no media).
    /// </summary>
    public static ObjectId MainTimelineID { get; } = new ObjectId(-1);

    public ObjectId(long value)
    {
        _value = value;
    }

    public bool Equals(ObjectId other)
    {
        return _value == other._value;
    }

    public override bool Equals(object obj)
    {
        return obj is ObjectId other && Equals(other);
    }

    public override int GetHashCode()
    {
        return _value.GetHashCode();
    }

    public int CompareTo(ObjectId other)
    {
        return _value.CompareTo(other._value);
    }

    public override string ToString()
    {
        return _value.ToString(CultureInfo.InvariantCulture);
    }

    public static bool operator ==(ObjectId left, ObjectId right) => left._value == right._value;

    public static bool operator !=(ObjectId left, ObjectId right) => left._value != right._value;

    public static bool operator <(ObjectId left, ObjectId right) => left._value < right._value;

    public static bool operator >(ObjectId left, ObjectId right) => left._value > right._value;

    public static bool operator <=(ObjectId left, ObjectId right) => left._value <= right._value;

    public static bool operator >=(ObjectId left, ObjectId right) => left._value >= right._value;

    /// <summary>
    /// Callers write handles as plain numbers (0 for none, -1 for the main timeline).
    /// </summary>
    public static implicit operator ObjectId(long value) => new ObjectId(value);

    public static explicit operator long(ObjectId id) => id._value;
}
