/*
 * A bindable list item carrying an id, display text, an image, selection and busy state, and an
 * attached command. Each setter ignores an unchanged value and otherwise raises PropertyChanged
 * through RaisePropertyChanged. Description and Image also announce the derived ShowDescription
 * and ShowImage flags, which have no backing fields and are computed on read.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Input;
using PelvoLin.Core.ViewModels.Shared;


namespace PelvoLin.Core.ViewModels
{
	public class CommonSelectableListItemViewModel : INotifyPropertyChanged
	{
		private int? id;
		/// <summary>
		/// Name starts as a non-empty placeholder rather than null until a real value is assigned.
		/// </summary>
		private string name = "xxxxxxxxxxx";
		private string code;
		private string categoryName;
		private string description;
		private bool isSelected;
		private string image;
		private ICommand command;
		/// <summary>
		/// Items start busy and stay so until a caller sets IsBusy to false.
		/// </summary>
		private bool isBusy = true;
		private IEnumerable splitedText;

		public int? Id
		{
			get => id;
			set
			{
				// Equals on int? treats two nulls as equal, so clearing an Id that is already null
				// raises nothing.
				if (Equals(Id, value))
					return;
				id = value;
				RaisePropertyChanged(nameof(Id));
			}
		}

		public string Name
		{
			get => name;
			set
			{
				// The comparison is ordinal, so a change in letter case counts as a change and is
				// announced.
				if (string.Equals(name, value, StringComparison.Ordinal))
					return;
				name = value;
				RaisePropertyChanged(nameof(Name));
			}
		}

		public string Code
		{
			get => code;
			set
			{
				if (string.Equals(code, value, StringComparison.Ordinal))
					return;
				code = value;
				RaisePropertyChanged(nameof(Code));
			}
		}

		public string CategoryName
		{
			get => categoryName;
			set
			{
				if (string.Equals(categoryName, value, StringComparison.Ordinal))
					return;
				categoryName = value;
				RaisePropertyChanged(nameof(CategoryName));
			}
		}

		public string Description
		{
			get => description;
			set
			{
				if (string.Equals(description, value, StringComparison.Ordinal))
					return;
				description = value;
				// ShowDescription is derived from Description, so it has to be announced here for
				// bindings to re-read it.
				RaisePropertyChanged(nameof(ShowDescription));
				RaisePropertyChanged(nameof(Description));
			}
		}

		public bool IsSelected
		{
			get => isSelected;
			set
			{
				if (isSelected == value)
					return;
				isSelected = value;
				RaisePropertyChanged(nameof(IsSelected));
			}
		}

		public string Image
		{
			get => image;
			set
			{
				if (string.Equals(image, value, StringComparison.Ordinal))
					return;
				image = value;
				// Same pattern as Description: ShowImage depends on Image and is announced with
				// it.
				RaisePropertyChanged(nameof(ShowImage));
				RaisePropertyChanged(nameof(Image));
			}
		}

		public ICommand Command
		{
			get => command;
			set
			{
				if (Equals(command, value))
					return;
				command = value;
				RaisePropertyChanged(nameof(Command));
			}
		}

		public bool IsBusy
		{
			get => isBusy;
			set
			{
				if (isBusy == value)
					return;
				isBusy = value;
				RaisePropertyChanged(nameof(IsBusy));
			}
		}

		public IEnumerable SplitedText
		{
			get => splitedText;
			set
			{
				// A new sequence object with the same contents still counts as a change unless its
				// type overrides Equals.
				if (Equals(splitedText, value))
					return;
				splitedText = value;
				RaisePropertyChanged(nameof(SplitedText));
			}
		}

		/// <summary>
		/// Whitespace-only text counts as empty, so a Description of " " keeps the description
		/// hidden.
		/// </summary>
		public bool ShowDescription => !string.IsNullOrWhiteSpace(Description);
		public bool ShowImage => !string.IsNullOrWhiteSpace(Image);
        public CommonSelectableListItemViewModel()
		{

		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			// With no subscribers, the notification is simply dropped.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}

}
