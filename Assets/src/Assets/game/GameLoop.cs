/*
 * Unity component that drives the framework's loops: Awake sets up the loops and then creates App,
 * and each Unity update callback runs its matching loop through EngineLoopManager.
 */
using Assets.game.scenes;
using OEPFramework;
using UnityEngine;

namespace Assets.game
{
	public class GameLoop : MonoBehaviour
	{
		private void Awake()
		{
			Loops.Setup();
			new App();
		}

		private void FixedUpdate()
		{
			EngineLoopManager.Execute(Loops.FIXED_UPDATE);
		}

		private void Update()
		{
			EngineLoopManager.Execute(Loops.UPDATE);
		}

		private void LateUpdate()
		{
			EngineLoopManager.Execute(Loops.LATE_UPDATE);
		}

		private void OnApplicationPause(bool pauseStatus)
		{
		}

		private void OnApplicationQuit()
		{
		}
	}
}
