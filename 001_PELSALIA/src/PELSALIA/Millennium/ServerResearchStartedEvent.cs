/*
 * Reports a successful research start with its created task, or with null when no task was
 * created.
 */
using ElroRia.Millenium.Research.Data;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class ServerResearchStartedEvent : GameEvent
	{
		
		public ResearchTask ResearchTask { get; private set; }
		
		public ServerResearchStartedEvent SetNoTaskCreatedFromResearch()
		{
			ResearchTask = null;
			return this;
		}
		
		public ServerResearchStartedEvent Set(ResearchTask researchTask)
		{
			ResearchTask = researchTask;
			return this;
		}
	}
}
