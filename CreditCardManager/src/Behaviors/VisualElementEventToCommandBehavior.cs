/*
 * Runs Command when the element raises the event named by EventName, with that event's arguments
 * as the command parameter.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace CreditCardManager.Behaviors
{
    public class VisualElementEventToCommandBehavior : BehaviorBase<VisualElement>
    {
        public static readonly BindableProperty EventNameProperty =
            BindableProperty.Create(nameof(EventName), typeof(string), typeof(VisualElementEventToCommandBehavior), null);

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(VisualElementEventToCommandBehavior), null);

        Delegate eventHandler;

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        protected override void OnAttachedTo(VisualElement bindable)
        {
            base.OnAttachedTo(bindable);
            // The event is looked up by name on the element's runtime type, so EventName must be
            // set before the behavior is attached, and a name that type lacks throws
            // ArgumentException here.
            var eventInfo = bindable.GetType().GetRuntimeEvent(EventName)
                ?? throw new ArgumentException($"EventToCommandBehavior: can't register the '{EventName}' event.");
            // OnEvent is bound to this instance as a delegate of the event's own handler type; its
            // (object, object) parameters accept any handler whose sender and arguments are
            // reference types.
            eventHandler = typeof(VisualElementEventToCommandBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnEvent)).CreateDelegate(eventInfo.EventHandlerType, this);
            eventInfo.AddEventHandler(bindable, eventHandler);
        }

        protected override void OnDetachingFrom(VisualElement bindable)
        {
            // Detaching looks the event up again by the current EventName, so EventName must stay
            // unchanged while attached for this handler to be removed.
            bindable.GetType().GetRuntimeEvent(EventName)?.RemoveEventHandler(bindable, eventHandler);
            eventHandler = null;
            base.OnDetachingFrom(bindable);
        }

        void OnEvent(object sender, object eventArgs)
        {
            // The raw event arguments go to both CanExecute and Execute; with no Command, or when
            // CanExecute is false, the event does nothing.
            if (Command != null && Command.CanExecute(eventArgs))
            {
                Command.Execute(eventArgs);
            }
        }
    }
}
