/*
 * Behavior-tree action that counts the prospecting objects currently revealed to the player whose
 * type is one of the listed types. It always succeeds and writes that count.
 */
namespace PELSALIA.Millennium.Behaviors.Actions
{
	using BehaviorDesigner.Runtime;
	using BehaviorDesigner.Runtime.Tasks;
	using ElroRia.Millenium.Prospecting;
	using ElroRia.Millenium.Prospecting.RevealedItemList;
	using ElroRia.Moonshots.Shared;

	[TaskCategory("PlayerBase/Prospecting")]
	[TaskDescription("Counts how many nodes are currently available for the player")]
	[TaskIcon("Assets/ElroRia/Millenium/Art/Guidance/Editor/{SkinColor}Signal.png")]
	public class CountAvailableNodesOfTypeTask : Action
	{
		public ProspectingItemType[] InputProspectingItemTypes;
		public SharedInt OutputNodeAvailableCount;

		private ProspectingSystem _prospectingSystem;

		public override void OnAwake()
		{
			this._prospectingSystem = Systems.Get<ProspectingSystem>();
		}

		public override TaskStatus OnUpdate()
		{
			int count = 0;

			var enumerator = this._prospectingSystem.RevealedObjects.Values;
			foreach (var item in enumerator)
			{
				// The break means each revealed object adds at most one, even if a type is listed
				// twice: types [A, A] with one A object gives 1. An empty type list yields 0.
				for (int i = 0; i < this.InputProspectingItemTypes.Length; i++)
				{
					ProspectingItemType prospectingItemType = this.InputProspectingItemTypes[i];
					if (prospectingItemType == item.ObjectType)
					{
						count++;
						break;
					}
				}
			}
			this.OutputNodeAvailableCount.SetValue(count);
			return TaskStatus.Success;
		}
	}
}
