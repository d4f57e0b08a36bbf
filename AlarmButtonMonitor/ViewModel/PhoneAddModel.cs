/*
 * Checks the phone number typed into the add-phone form and, if it passes, adds it to the
 * monitor's button manager as a new non-mobile button, logs a phone-add event, confirms with a
 * message and closes the form. AddPhoneButton runs a chain of guards, and each failing guard shows
 * a message box and returns with the form still open. Small static helpers do the casts from
 * object to the form, monitor, manager and control types.
 */
using System;
using System.Runtime.CompilerServices;
using AlarmButtonMonitor.Buttons;
using AlarmButtonMonitor.Events;
using AlarmButtonMonitor.ViewModel;

namespace AlarmButtonMonitor.ViewModel
{
    internal class PhoneAddModel : AlarmButtonMonitor.ViewModel.MainModel
    {
	/// <summary>
	/// Kept as object and cast back to FormPhoneAdd on every read, or to Form when closing, so a
	/// form of another type fails only at the cast.
	/// </summary>
	private System.Object form;

	/// <summary>
	/// The same form also goes to the base constructor.
	/// </summary>
	internal PhoneAddModel(AlarmButtonMonitor.FormPhoneAdd frm) : base(frm)
	{
	    form = frm;
	}

	/// <summary>
	/// Steps run in a fixed order: blank check, length check, duplicate lookup, insert, event log,
	/// confirmation, close. Any failure before the insert adds nothing, and a failed insert logs no
	/// event.
	/// </summary>
	[MethodImplAttribute(
	    MethodImplOptions.NoInlining)]public void AddPhoneButton()
	{
	    if (IsBlank(
		    GetControlText(
			(((AlarmButtonMonitor.FormPhoneAdd)form)
			 .txtButtonPhone))))
	    {
		ShowError(
		    GetString(908),
		    GetString(18136));
		return;
	    }

	    // The text is not trimmed, so spaces count toward the length: "12345678901" has 11
	    // characters and passes, "1234567890" has 10 and fails. This guard shows the same message
	    // pair as the blank check.
	    if (GetLength(
		    GetControlText(
			(((AlarmButtonMonitor.FormPhoneAdd)form)
			 .txtButtonPhone)))
		!= 11)
	    {
		ShowError(
		    GetString(908),
		    GetString(18136));
		return;
	    }

	    // The lookup uses the same untrimmed text that will be stored, so the duplicate check and
	    // the stored value match.
	    if (FindPhone(
		    GetButtons(Monitor),
		    GetControlText(
			(((AlarmButtonMonitor.FormPhoneAdd)form)
			 .txtButtonPhone))) != null)
	    {
		ShowException(
		    GetErrorTitle(),
		    GetString(21872));
		return;
	    }

	    object buttons = GetButtons(Monitor);
	    AlarmButtonMonitor.Buttons.ItemButton button =
		new AlarmButtonMonitor.Buttons.ItemButton();

	    // A button added here is always marked as not a mobile app, with the typed number as
	    // Phone1.
	    SetIsMobileApp(button, false);
	    SetPhone1(
		button,
		GetControlText(
		    (((AlarmButtonMonitor.FormPhoneAdd)form)
		     .txtButtonPhone)));
	    // When the manager refuses the button, no event is logged and the form stays open.
	    if (!AddPhone(buttons, button))
	    {
		ShowError(
		    GetString(908),
		    GetString(22038));
		return;
	    }

	    // The event carries the number and an empty string as its second argument.
	    AddEvent(
		GetEvents(Monitor),
		CreatePhoneAddEvent(
		    GetControlText(
			(((AlarmButtonMonitor.FormPhoneAdd)form)
			 .txtButtonPhone)),
		    ""));

	    ShowInfo(
		GetAddedTitle(),
		GetString(21954));

	    // Reached only after every step succeeded.
	    CloseForm(form);
	}

	[MethodImplAttribute(
	    MethodImplOptions.NoInlining)]internal static System.String
	    GetControlText(object control)
	{
	    // Throws InvalidCastException if the argument is not a WinForms Control.
	    return ((System.Windows.Forms.Control)control).Text;
	}

	[MethodImplAttribute(
	    MethodImplOptions.NoInlining)]internal static bool
	    IsBlank(System.String text)
	{
	    return System.String.IsNullOrWhiteSpace(text);
	}

	[MethodImplAttribute(
	    MethodImplOptions.NoInlining)]internal static int
	    GetLength(System.String text)
	{
	    // Throws on null, but IsBlank runs first in AddPhoneButton and catches null.
	    return text.Length;
	}

	[MethodImplAttribute(
	    MethodImplOptions.NoInlining)]internal static string GetString(
	    int id)
	{
	    return Strings.Get(id);
	}

	[MethodImplAttribute(
	    MethodImplOptions.NoInlining)]internal static void ShowError(
	    System.String text, System.String caption)
	{
	    AlarmButtonMonitor.ViewModel.MainModel.msg_BOX_ERROR(
		text,
		caption);
	}

	[MethodImplAttribute(
	    MethodImplOptions.NoInlining)]internal static object
	    GetButtons(object monitor)
	{
	    // Monitor comes from the base class and must be an AlarmMonitor.
	    return ((AlarmButtonMonitor.AlarmMonitor)monitor)
		.MButtons;
	}

	[MethodImplAttribute(
	    MethodImplOptions.NoInlining)]internal static object
	    FindPhone(object buttons,
		      System.String phone)
	{
	    // A non-null result means the number is already present.
	    return ((AlarmButtonMonitor.Buttons.ButtonsManager)
		buttons)
		       .GetPhone(phone);
	}

	[MethodImplAttribute(
	    MethodImplOptions.NoInlining)]internal static string GetErrorTitle()
	{
	    return AlarmButtonMonitor.MsgStrings.msg_title_error;
	}

	[MethodImplAttribute(
	    MethodImplOptions.NoInlining)]internal static void ShowException(
	    System.String text, System.String caption)
	{
	    AlarmButtonMonitor.ViewModel.MainModel.msg_BOX_EXC(
		text,
		caption);
	}

	[MethodImplAttribute(
	    MethodImplOptions.NoInlining)]internal static void SetIsMobileApp(
	    AlarmButtonMonitor.Buttons.ItemButton button,
	    bool isMobileApp)
	{
	    button.IsMobileApp = isMobileApp;
	}

	[MethodImplAttribute(
	    MethodImplOptions.NoInlining)]internal static void SetPhone1(
	    AlarmButtonMonitor.Buttons.ItemButton button,
	    System.String value)
	{
	    button.Phone1 = value;
	}

	[MethodImplAttribute(
	    MethodImplOptions.NoInlining)]internal static bool
	    AddPhone(object buttons,
		     AlarmButtonMonitor.Buttons.ItemButton button)
	{
	    // The bool result decides whether AddPhoneButton continues.
	    return ((AlarmButtonMonitor.Buttons.ButtonsManager)buttons)
		.AddPhone(button);
	}

	[MethodImplAttribute(
	    MethodImplOptions.NoInlining)]internal static object
	    GetEvents(object monitor)
	{
	    return ((AlarmButtonMonitor.AlarmMonitor)monitor)
		.MEvents;
	}

	[MethodImplAttribute(
	    MethodImplOptions.NoInlining)]internal static AlarmButtonMonitor.
	    Events.ItemEvent
	    CreatePhoneAddEvent(System.String phone,
				System.String text)
	{
	    return AlarmButtonMonitor.Events.ItemEvent.PhoneAdd(
		phone,
		text);
	}

	[MethodImplAttribute(
	    MethodImplOptions.NoInlining)]internal static void
	    AddEvent(object events,
		     AlarmButtonMonitor.Events.ItemEvent item)
	{
	    ((AlarmButtonMonitor.Events.EventsManager)events)
		.Add(item);
	}

	[MethodImplAttribute(
	    MethodImplOptions.NoInlining)]internal static string GetAddedTitle()
	{
	    return AlarmButtonMonitor.MsgStrings.msg_title_btnadd_ok;
	}

	[MethodImplAttribute(
	    MethodImplOptions.NoInlining)]internal static void ShowInfo(
	    System.String text, System.String caption)
	{
	    AlarmButtonMonitor.ViewModel.MainModel.msg_BOX_INF(
		text,
		caption);
	}

	/// <summary>
	/// Closing ends the dialog after the confirmation box has been dismissed.
	/// </summary>
	[MethodImplAttribute(
	    MethodImplOptions.NoInlining)]internal static void
	    CloseForm(System.Object target)
	{
	    ((System.Windows.Forms.Form)target).Close();
	}
    }
}
