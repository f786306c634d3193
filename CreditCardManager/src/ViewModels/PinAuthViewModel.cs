/*
 * Supplies a PinView's settings: a four-digit length, a validator that joins the digits and
 * compares them with the Pin in ISettings, resolved anew at each check, and two commands that do
 * nothing.
 */
using System;
using System.Collections.Generic;
using CommonServiceLocator;
using CreditCardManager.Interfaces;
using Xamarin.Forms;

namespace CreditCardManager.ViewModels
{
    public class PinAuthViewModel : BaseViewModel
    {
        public int PinLength => 4;

        /// <summary>
        /// True when the entered digits are the saved PIN.
        /// </summary>
        public Func<IList<char>, bool> ValidatorFunc =>
            digits => string.Concat(digits) == ServiceLocator.Current.GetInstance<ISettings>().Pin;

        public Command ErrorCommand { get; } = new Command(() => { });

        public Command SuccessCommand { get; } = new Command(() => { });
    }
}
