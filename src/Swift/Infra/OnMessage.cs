/*
 * Callback type that receives the channel the message came through.
 */
namespace Swift.Infra
{
  public delegate void OnMessage(IChannel channel);
}
