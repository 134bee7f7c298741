/*
 * A single-choice picker screen. It receives a source list, a preselected item and a title, lets
 * the user mark one item, and returns that item to the caller on confirm. SelectItem routes taps
 * into SelectedItem, whose setter clears IsSelected on the previous item and sets it on the new
 * one. ConfirmSelection closes the screen with the chosen item as the result, and does nothing if
 * no item has been chosen.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using PelvoLin.Core.ViewModels.Shared;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace PelvoLin.Core.ViewModels
{
	public class CommonSelectableListViewModel : BaseViewModel<CommonCollectionSelectionViewModelParam, CommonSelectableListItemViewModel>
	{
		private ObservableCollection<CommonSelectableListItemViewModel> collection;
		private IMvxCommand<CommonSelectableListItemViewModel> selecItem;
		private IMvxCommand confirmSelection;
		private string title;

		public CommonSelectableListViewModel()
		{
			SelectItem = new MvxCommand<CommonSelectableListItemViewModel>(HandleItemSelection);
			ConfirmSelection = new MvxCommand(ProcessSelection);
		}

		private void HandleItemSelection(CommonSelectableListItemViewModel item)
		{
			SelectedItem = item;
		}

		private CommonSelectableListItemViewModel selectedItem;
		/// <summary>
		/// A private property over selectedItem that also announces SelectedItem. Every write from
		/// the public setter goes through it.
		/// </summary>
		private CommonSelectableListItemViewModel _selectedItem
		{
			get => selectedItem;
			set
			{
				if (_selectedItem == value)
					return;

				selectedItem = value;
				RaisePropertyChanged(() => SelectedItem);
				RaisePropertyChanged(() => _selectedItem);
			}
		}

		public CommonSelectableListItemViewModel SelectedItem
		{
			get => _selectedItem;
			set
			{
				if (SelectedItem == value)
					return;

				// A null value leaves the current selection and its IsSelected flag untouched, so
				// the selection cannot be cleared through this setter. The change event below is
				// still raised.
				if (value == null)
				{

				}
				else
				{
					// Unmark the previous item before storing and marking the new one, so the
					// highlight moves rather than accumulating.
					if (_selectedItem != null)
					{
						_selectedItem.IsSelected = false;
					}
					_selectedItem = value;
					_selectedItem.IsSelected = true;
				}
				RaisePropertyChanged(() => SelectedItem);
			}
		}

		public IMvxCommand<CommonSelectableListItemViewModel> SelectItem
		{
			get => selecItem;
			set
			{
				if (object.Equals(SelectItem, value))
					return;
				selecItem = value;
				RaisePropertyChanged(() => SelectItem);
			}
		}

		public IMvxCommand ConfirmSelection
		{
			get => confirmSelection;
			set
			{
				if (Equals(confirmSelection, value))
					return;
				confirmSelection = value;
				RaisePropertyChanged(() => ConfirmSelection);
			}
		}

		public ObservableCollection<CommonSelectableListItemViewModel> Collection
		{
			get => collection;
			set
			{
				if (Collection == value)
					return;
				collection = value;
				RaisePropertyChanged(() => Collection);
			}
		}

		public string Title
		{
			get => title;
			set
			{
				if (string.Equals(title, value, System.StringComparison.Ordinal))
					return;
				title = value;
				RaisePropertyChanged(() => Title);
			}
		}

		/// <summary>
		/// Async void override, so the framework does not wait for it, and Collection and Title may
		/// be assigned after the view first binds.
		/// </summary>
		public override async void Prepare(CommonCollectionSelectionViewModelParam parameter)
		{
			// Source lists of more than 100 items wait 500 ms before being assigned.
			if (parameter.Source.Count() > 100)
			{
				await Task.Delay(500);
			}

			Collection = new ObservableCollection<CommonSelectableListItemViewModel>(parameter.Source);
			// Matches by Id rather than by reference. If no item matches, FirstOrDefault yields
			// null and no selection is made. parameter.SelectedItem is dereferenced, so it must
			// not be null.
			SelectedItem = Collection.FirstOrDefault(x => x.Id == parameter.SelectedItem.Id);

			Title = parameter.ItemTypeTitle;
		}

		void ProcessSelection()
		{
			// Confirming with nothing chosen leaves the screen open.
			if (_selectedItem == null)
				return;
			// Closes this view model and hands the chosen item back as its result.
			Navigation.Close(this, _selectedItem);
		}
	}

}
