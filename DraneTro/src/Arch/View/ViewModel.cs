/*
 * Base view model: a fixed key plus empty attach and detach hooks that UIView calls.
 */
namespace DraneTro.Arch.View
{
	public abstract class ViewModel : IViewModel
	{
		private readonly Key m_key;
		public Key key { get { return m_key; } }

		public ViewModel(Key key)
		{
			m_key = key;
		}

		public virtual void DidViewAttached()
		{
		}

		public virtual void DidViewDetached()
		{
		}
	}
}
