// Stand-in for the phone that runs the app: it creates the App as the platform does, shows the
// page on screen as text (what a renderer would draw) and takes the user's taps as commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Acr.UserDialogs;
using Plugin.Connectivity;
using Plugin.Messaging;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace GalsaVan.Stubs
{
    public sealed class Phone : IDisposable
    {
        const string AlertSignal = "Xamarin.SendAlert";
        const string ActionSheetSignal = "Xamarin.ShowActionSheet";

        public static Phone Current { get; private set; }

        static readonly StringWriter deviceLines = new StringWriter();
        static readonly TextWriter deviceOut = TextWriter.Synchronized(deviceLines);

        readonly UiThread ui;
        readonly Queue<object> dialogs = new Queue<object>();
        readonly List<Action<string>> actions = new List<Action<string>>();
        readonly Dictionary<WebView, string> loadedUrls = new Dictionary<WebView, string>();
        List<Page> shown = new List<Page>();
        Page mainPage;

        public bool Closed { get; private set; }

        static Phone()
        {
            Device.PlatformServices = new PlatformServices();
            Device.Info = new PhoneDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            // The app may end the process itself: what the device was given last still shows.
            var screen = Console.Out;
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => screen.Write(deviceLines.ToString());
            // The plug-in stand-ins write their device lines to standard output.
            Console.SetOut(deviceOut);
        }

        /// <summary>
        /// Starts the phone; Start then opens the app.
        /// </summary>
        public Phone()
        {
            Current?.Dispose();
            Current = this;
            CrossConnectivity.Current.AirplaneMode = false;
            CrossMessaging.Current.SmsMessenger.CanSendSms = true;
            ui = new UiThread(ShowScreen);
            PlatformServices.Ui = ui;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, AlertSignal, (page, args) => dialogs.Enqueue(args));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, ActionSheetSignal, (page, args) => dialogs.Enqueue(args));
        }

        public string Start() => Run(() => new App());

        /// <summary>
        /// Runs the action on the UI thread, waits until the app is idle and returns what the
        /// phone shows: the device lines written meanwhile, then the screen.
        /// </summary>
        public string Run(Action action)
        {
            ui.Post(_ => action(), null);
            WaitIdle();
            string screen = null;
            ui.Send(_ => screen = Closed ? "(the app is closed)\n" : Screen(), null);
            string lines;
            lock (deviceOut)
            {
                lines = deviceLines.ToString();
                deviceLines.GetStringBuilder().Clear();
            }
            return lines + screen;
        }

        /// <summary>
        /// One line of the user's input: a number uses that element (the rest of the line is an
        /// entry's text or a picker's index), back, menu or airplane.
        /// </summary>
        public string Send(string command)
        {
            command = command.Trim();
            var space = command.IndexOf(' ');
            var word = space < 0 ? command : command.Substring(0, space);
            var rest = space < 0 ? "" : command.Substring(space + 1);
            return Run(() =>
            {
                if (int.TryParse(word, out var number) && number >= 1 && number <= actions.Count)
                    actions[number - 1](rest);
                else if (word == "back")
                    Back();
                else if (word == "menu")
                    Menu();
                else if (word == "airplane")
                {
                    CrossConnectivity.Current.AirplaneMode = !CrossConnectivity.Current.AirplaneMode;
                    Console.WriteLine("airplane mode: " + (CrossConnectivity.Current.AirplaneMode ? "on" : "off"));
                }
                else
                    Console.WriteLine("phone: no such command: " + command);
            });
        }

        public void Close() => Closed = true;

        public void Dispose()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, AlertSignal);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, ActionSheetSignal);
            ui.Stop();
            if (Current == this)
                Current = null;
        }

        void WaitIdle()
        {
            var until = Environment.TickCount64 + 15000;
            while (Environment.TickCount64 < until)
            {
                // While a dialog is open, the app's code waits for the user.
                if (ui.Quiet(100, dialogs.Count > 0) && !UserDialogs.Instance.IsLoading)
                    return;
                Thread.Sleep(10);
            }
        }

        static Application App => Application.Current;

        static IReadOnlyList<Page> ModalStack => App?.MainPage?.Navigation.ModalStack ?? new List<Page>();

        /// <summary>
        /// The pages on screen, from the root to the one the user sees.
        /// </summary>
        static List<Page> OnScreen()
        {
            var pages = new List<Page>();
            var page = ModalStack.LastOrDefault() ?? App?.MainPage;
            while (page != null)
            {
                pages.Add(page);
                if (page is FlyoutPage flyout)
                    page = flyout.IsPresented ? flyout.Flyout : flyout.Detail;
                else if (page is NavigationPage navigation)
                    page = navigation.CurrentPage;
                else
                    page = null;
            }
            return pages;
        }

        /// <summary>
        /// What the renderer does after each change: shows the pages now on screen, sends the
        /// covered ones Disappearing, and loads the web views.
        /// </summary>
        void ShowScreen()
        {
            if (App == null)
                return;
            if (App.MainPage != mainPage)
            {
                // A new main page comes alone: the modal pages shown before it are gone.
                if (mainPage != null)
                    for (var i = ModalStack.Count; i > 0; i--)
                        App.MainPage.Navigation.PopModalAsync(false);
                mainPage = App.MainPage;
            }
            var now = OnScreen();
            foreach (var page in Enumerable.Reverse(shown).Where(p => !now.Contains(p)))
                page.SendDisappearing();
            foreach (var page in now.Where(p => !shown.Contains(p)))
            {
                page.IsPlatformEnabled = true;
                page.SendAppearing();
            }
            shown = now;
            if (now.Count > 0)
                foreach (var web in Descendants(now.Last()).OfType<WebView>())
                    Load(web);
        }

        void Load(WebView web)
        {
            var url = (web.Source as UrlWebViewSource)?.Url;
            if (url == null || (loadedUrls.TryGetValue(web, out var loaded) && loaded == url))
                return;
            loadedUrls[web] = url;
            var controller = (IWebViewController)web;
            controller.SendNavigating(new WebNavigatingEventArgs(WebNavigationEvent.NewPage, web.Source, url));
            controller.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, web.Source, url, WebNavigationResult.Success));
        }

        void Back()
        {
            // The back key closes an open dialog as its cancel button does.
            if (dialogs.Count > 0)
            {
                var dialog = dialogs.Peek();
                if (dialog is AlertArguments alert)
                    Answer(() => alert.SetResult(false));
                else if (dialog is ActionSheetArguments sheet)
                    Answer(() => sheet.SetResult(sheet.Cancel));
                return;
            }
            var root = ModalStack.LastOrDefault() ?? App.MainPage;
            if (!root.SendBackButtonPressed())
                Close();
        }

        static void Menu()
        {
            var flyout = OnScreen().OfType<FlyoutPage>().FirstOrDefault();
            if (flyout != null)
                flyout.IsPresented = !flyout.IsPresented;
        }

        static IEnumerable<Element> Descendants(Element element)
        {
            foreach (var child in element.LogicalChildren)
            {
                yield return child;
                if (!(child is ListView))
                    foreach (var grandchild in Descendants(child))
                        yield return grandchild;
            }
        }

        string Screen()
        {
            actions.Clear();
            var text = new StringBuilder();
            var pages = OnScreen();
            if (pages.Count == 0)
                return "";
            var page = pages.Last();
            text.AppendLine("== " + page.Title);
            var dialog = dialogs.Count > 0 ? dialogs.Peek() : null;
            // An open dialog takes the taps; the page under it only shows.
            Show(page, text, "  ", dialog == null);
            if (UserDialogs.Instance.IsLoading)
                text.AppendLine("  (loading)");
            if (dialog is AlertArguments alert)
            {
                text.AppendLine("alert: " + alert.Title);
                text.AppendLine("  " + alert.Message);
                if (alert.Accept != null)
                    Item(text, "  ", alert.Accept, true, _ => Answer(() => alert.SetResult(true)));
                Item(text, "  ", alert.Cancel, true, _ => Answer(() => alert.SetResult(false)));
            }
            else if (dialog is ActionSheetArguments sheet)
            {
                text.AppendLine("sheet: " + sheet.Title);
                var buttons = sheet.Buttons.Concat(new[] { sheet.Destruction, sheet.Cancel }).Where(b => b != null);
                foreach (var button in buttons)
                    Item(text, "  ", button, true, _ => Answer(() => sheet.SetResult(button)));
            }
            return text.ToString();
        }

        void Answer(Action setResult)
        {
            dialogs.Dequeue();
            setResult();
        }

        /// <summary>
        /// One element on screen, numbered when it can be used.
        /// </summary>
        void Item(StringBuilder text, string indent, string label, bool usable, Action<string> action)
        {
            if (!usable || action == null)
            {
                text.AppendLine(indent + label);
                return;
            }
            actions.Add(action);
            text.AppendLine($"{indent}[{actions.Count}] {label}");
        }

        void Show(Element element, StringBuilder text, string indent, bool usable)
        {
            foreach (var child in element.LogicalChildren)
            {
                if (child is VisualElement visual && !visual.IsVisible)
                    continue;
                switch (child)
                {
                    case Label label:
                        text.AppendLine(indent + label.Text);
                        break;
                    case Button button:
                        ShowButton(button, text, indent, usable);
                        break;
                    case Entry entry:
                        Item(text, indent, $"{entry.Placeholder}: {entry.Text}", usable, value => entry.Text = value);
                        break;
                    case Picker picker:
                        Item(text, indent, $"{picker.Title}: {picker.SelectedItem}", usable, value => picker.SelectedIndex = int.Parse(value));
                        break;
                    case Image image:
                        if (image.Source != null)
                            text.AppendLine(indent + "image: " + Describe(image.Source));
                        break;
                    case WebView web:
                        text.AppendLine(indent + "web: " + (web.Source as UrlWebViewSource)?.Url);
                        break;
                    case ListView list:
                        ShowRows(list, text, indent, usable);
                        break;
                    default:
                        Show(child, text, indent, usable);
                        break;
                }
            }
        }

        void ShowRows(ListView list, StringBuilder text, string indent, bool usable)
        {
            var rows = list.TemplatedItems;
            for (var i = 0; i < rows.Count; i++)
            {
                var index = i;
                var cell = rows[i];
                var texts = Descendants(cell).Select(e => e is Label l ? l.Text : e is Image m && m.Source != null ? Describe(m.Source) : null)
                    .Where(t => !string.IsNullOrEmpty(t));
                Item(text, indent, string.Join(" | ", texts), usable, _ => list.NotifyRowTapped(index, null));
                // The buttons a row holds can be tapped too.
                foreach (var button in Descendants(cell).OfType<Button>().Where(b => b.IsVisible))
                    ShowButton(button, text, indent + "  ", usable);
            }
        }

        /// <summary>
        /// A button by its text, or where it has none by the name of its Clicked handler.
        /// </summary>
        void ShowButton(Button button, StringBuilder text, string indent, bool usable)
        {
            var handler = Handler(button);
            var name = string.IsNullOrEmpty(button.Text) ? handler : button.Text;
            if (name != null)
                Item(text, indent, name, usable, handler == null ? null : (Action<string>)(_ => ((IButtonController)button).SendClicked()));
        }

        /// <summary>
        /// The name of the method that handles the button's Clicked event.
        /// </summary>
        static string Handler(Button button)
        {
            var clicked = (Delegate)typeof(Button).GetField("Clicked", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(button);
            return clicked?.GetInvocationList().First().Method.Name;
        }

        /// <summary>
        /// An image by its source: a file, an address, or the name of an embedded resource.
        /// </summary>
        static string Describe(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource file:
                    return file.File;
                case UriImageSource uri:
                    return uri.Uri?.ToString();
                case StreamImageSource stream:
                    return ResourceName(stream.Stream, 3) ?? "stream";
                default:
                    return source.ToString();
            }
        }

        /// <summary>
        /// ImageSource.FromResource keeps the resource's name in the closure that opens it.
        /// </summary>
        static string ResourceName(object closure, int depth)
        {
            var target = (closure as Delegate)?.Target;
            if (target == null || depth == 0)
                return null;
            foreach (var field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var value = field.GetValue(target);
                var name = value as string ?? ResourceName(value, depth - 1);
                if (name != null)
                    return name;
            }
            return null;
        }
    }
}
