/*
 * Serializable pairing of an action with its revert mode.
 */
using System;
using UnityEngine;

namespace PELSALIA.Millennium
{
	[Serializable]
	public class TutorialRevertInstruction
	{
		public Action Action;
		public TutorialRevertMode RevertMode;
	}
}
