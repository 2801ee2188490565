/*
 * Declares one method through which implementers receive a game configuration object.
 */
using ElroRia.Millenium.Balancing;

namespace PELSALIA.Millennium
{
	public interface ISetConfig
	{
		void SetConfig(GameConfig config);
	}
}
