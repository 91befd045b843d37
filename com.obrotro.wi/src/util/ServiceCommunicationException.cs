namespace com.obrotro.wi.util
{
	//Added this to distinguish between authentication failure (NT domain password expired,
	//account locked out, wrong password, etc) and network issue when trying to communicate
	//with GW - we don't want to display a horrifying stack trace regardless, as this
	//generally IS due to auth failure - but if it is a communication error we don't want
	//users to think their password is wrong.
	//
	//It might be good to retrofit WFM so we're always cleanly storing the exception from
	//authenticating with factory rather than a String we have to parse to check for this.
	//Instead of doing that, ideally we'd be caching the AuthManager once per session
	//instead of reconnectinng GW with every request
	public class ServiceCommunicationException:com.obrotro.wi.WIException
	{
		/// <summary>
		/// Used when the failure comes from reaching the service rather than from bad credentials,
		/// so the user is not told the password is wrong.
		/// </summary>
		public ServiceCommunicationException(System.String messageKey):base(messageKey)
		{
		}
		public ServiceCommunicationException(System.String messageKey, System.Object[] args):base(messageKey, args)
		{
		}
	}
}
