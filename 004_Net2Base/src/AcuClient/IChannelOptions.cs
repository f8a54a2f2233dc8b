/*
 * Declares six channel settings, each read through a getter method and written through a paired
 * setter: visibility, priority, enabled state, level, lock state and dirty state.
 */
using System.Runtime.CompilerServices;

namespace AcuClient
{
	public interface IChannelOptions
	{
		[SpecialName]
		bool IsVisible();

		[SpecialName]
		void SetVisible(bool value);

		[SpecialName]
		int Priority();

		[SpecialName]
		void SetPriority(int value);

		[SpecialName]
		bool IsEnabled();

		[SpecialName]
		void SetEnabled(bool value);

		[SpecialName]
		int Level();

		[SpecialName]
		void SetLevel(int value);

		[SpecialName]
		bool IsLocked();

		[SpecialName]
		void SetLocked(bool value);

		[SpecialName]
		bool IsDirty();

		[SpecialName]
		void SetDirty(bool value);
	}
}
