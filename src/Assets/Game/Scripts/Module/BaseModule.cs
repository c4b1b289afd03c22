/*
 * Gives scene modules a lifecycle: Unity's Awake calls Enter and OnDestroy calls Exit, which
 * subclasses must implement.
 */
#region Headers

using UnityEngine;

#endregion

namespace Assets.Game.Scripts.Module
{
	public abstract class BaseModule : MonoBehaviour
	{
		#region Data

		#endregion

		#region Properties

		#endregion


		#region Unity_Messages

		private void Awake()
		{
			Enter();
		}

		
		private void OnDestroy()
		{
			Exit();
		}

		#endregion

		#region Custom_Methods

		public abstract void Enter();
		public abstract void Exit();

		#endregion

	}
}
