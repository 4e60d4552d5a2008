/*
 * Holds a SOAP credential header, a sign-in flag and a user.
 */
using PelsaVo.DispatchApi;

namespace PelsaVo
{
	public class ServerTempData
	{
		public CredentialSoapHeader SoapHeader{ get; set; }
		public bool IsLogin { get; set; }
		public BaseUser User{ get; set; }
	}
}
