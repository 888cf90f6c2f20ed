/*
 * TryInvoke extensions call a parameterless or one-argument delegate only when it is non-null.
 */
using System;

using UnityEngine;

public static class ActionExtensions
{
	public static void TryInvoke(this Action action)
	{
		if (action != null)
		{
			action();
		}
	}

	public static void TryInvoke<T>(this Action<T> action, T arg)
	{
		if (action != null)
		{
			action(arg);
		}
	}
}
