/*
 * Contract with paired parameterless subscribe and unsubscribe methods.
 */
namespace Assets.Source.Utilities
{
  public interface IMessaging
  {
    void subscribe();
    void unsubscribe();
  }
}
