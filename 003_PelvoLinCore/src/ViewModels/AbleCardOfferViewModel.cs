/*
 * Holds one offer handed over by navigation so a page can bind to it, and offers a command that
 * opens the buy-way flow through a shared helper. The offer arrives through Prepare and is stored
 * in CurrentOffer. The command is created once in the constructor.
 */
using PelvoLin.Core.Helpers;
using PelvoLin.Core.ViewModels.AbleCard;
using PelvoLin.Core.ViewModels.Shared;
using MvvmCross.Commands;

namespace PelvoLin.Core.ViewModels
{
    public class AbleCardOfferViewModel : BaseViewModel<AbleCardOfferItemViewModel>
    {
        private AbleCardOfferItemViewModel _currentOffer;
        public AbleCardOfferItemViewModel CurrentOffer
        {
            get => _currentOffer;
            set
            {
                if (Equals(_currentOffer, value))
                {
                    return;
                }

                _currentOffer = value;
                RaisePropertyChanged(() => CurrentOffer);
            }
        }

        private IMvxCommand _goToBuyway;
        public IMvxCommand GoToBuyway
        {
            get => _goToBuyway;
            set
            {
                if (Equals(_goToBuyway, value))
                {
                    return;
                }

                _goToBuyway = value;
                RaisePropertyChanged(() => GoToBuyway);
            }
        }

        public AbleCardOfferViewModel()
        {
            GoToBuyway = new MvxCommand(CommonHelpers.OpenBuyWay);
        }

        /// <summary>
        /// MvvmCross calls this with the object given to Navigate, before the page appears. A null
        /// parameter is stored as it is.
        /// </summary>
        public override void Prepare(AbleCardOfferItemViewModel parameter)
        {
            CurrentOffer = parameter;
        }
    }
}
