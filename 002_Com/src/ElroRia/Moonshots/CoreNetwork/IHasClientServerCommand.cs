/*
 * Exposes an IClientServerCommand that an implementer can hand to a sender.
 */
using Core.Net;

namespace ElroRia.Moonshots.CoreNetwork
{
  public interface IHasClientServerCommand
  {
 
    IClientServerCommand GetCommand();
  }
}
