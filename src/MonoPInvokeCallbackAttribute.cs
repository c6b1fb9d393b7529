/*
 * Attribute marking methods called back from native code; it stores nothing.
 */
using System;

/// <summary>
/// ネイティブからのコールバック指定用属性
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}
