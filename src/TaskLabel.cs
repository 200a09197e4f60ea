using System.Windows.Forms;

namespace Ixronor.Domains.Sdk.ManageDomain
{
	/// <summary>
	/// The task a TaskPane label stands for.
	/// </summary>
	public enum TaskAction
	{
		AddNewUser,
		ManageMembers,
		ImportMember,
		EvictMember,
		ImportMemberList,
		ExportMemberList
	}

	/// <summary>
	/// A TaskPane label that carries the task it starts, so one click handler in the host can
	/// serve every label.
	/// </summary>
	public class TaskLabel : Label
	{
		private TaskAction action;

		public TaskAction Action
		{
			get { return action; }
			set { action = value; }
		}
	}
}
