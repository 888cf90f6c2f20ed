/*
 * Exception carrying a VK SDK error, with the error's string form as its message.
 */
using System;
using VK.Sdk;

namespace Assets.game.logic.vkpromo
{
	public class VKException : Exception
	{
		public VKException(VKError error) : base(error.ToString())
		{
		}
	}
}
