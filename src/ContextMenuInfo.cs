namespace Ixronor.Domains.Sdk.ManageDomain
{
	/// <summary>
	/// Kept in a member menu item's Tag by API discovery: the item's text key and whether the
	/// discovery left the item enabled for the chosen domain.
	/// </summary>
	public class ContextMenuInfo
	{
		private readonly string textKey;
		private readonly bool enabled;

		public ContextMenuInfo(string textKey, bool enabled)
		{
			this.textKey = textKey;
			this.enabled = enabled;
		}

		public string TextKey
		{
			get { return textKey; }
		}

		public bool Enabled
		{
			get { return enabled; }
		}
	}
}
