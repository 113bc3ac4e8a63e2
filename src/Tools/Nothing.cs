/*
 * Supplies a shared Nothing marker instance and a From helper that wraps any value in
 * Maybe<TValue>.
 */
namespace Mars.Common.Tools
{
  public class Nothing
  {
      internal Nothing(){}

  }

  public static class Maybe
  {
    public static Maybe<TValue> From<TValue>(TValue value)
    {
      return new Maybe<TValue>(value);
    }

    public static readonly Nothing Nothing = new Nothing();
  }
}
