using System;

/// <summary>
/// Equivalent to <c>AOT.MonoPInvokeCallbackAttribute</c> in the Unity namespace. This
/// mapping is necessary since MonoTouch and .Net have different libraries.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
	/// <summary>
	/// Constructor for <c>MonoPInvokeCallbackAttribute</c>.
	/// </summary>
	/// <param name="type">Type refers to the type expected to be returned by the function called from native code.</param>
	public MonoPInvokeCallbackAttribute (Type type)
	{
	}
}
