/*
 * On Awake, creates one GameObject for each type in _androidTypes, named after that type and
 * carrying it as a component, then destroys its own object.
 */
using System;
using UnityEngine;

namespace game
{
	public class PlatformMonoConstructor : MonoBehaviour
	{
		private readonly Type[] _androidTypes = new Type[] {
		};

		public PlatformMonoConstructor ()
		{
		}

		private void Awake ()
		{
			var cachedTypes = _androidTypes;
			for (int i = 0; i != cachedTypes.Length; ++i) {
				new GameObject (cachedTypes [i].Name, cachedTypes [i]);
			}

			Destroy (this.gameObject);
		}
	}
}
