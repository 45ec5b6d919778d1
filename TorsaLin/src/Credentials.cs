/*
 * An e-mail and password pair, used for the default demo account.
 */
namespace TorsaLin
{
  public class Credentials
  {
    public string Email { get; set; }
    public string Password { get; set; }
  }
}
