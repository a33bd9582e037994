/*
 * Attribute that takes a Type argument but stores nothing; only its presence matters.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(Type type) { }
}
