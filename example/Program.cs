/*
 * Shows the login dialog with the first two arguments as default tenant and email, runs the UI
 * loop until the dialog finishes, then prints the outcome.
 */
using System;
using System.Linq;
using System.Threading;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Threading;
using Core.Desktop;
using Core.Desktop.Views;

AppBuilder.Configure<App>().UsePlatformDetect().SetupWithoutStarting();
var owner = new Window { Title = "Exemple" };
owner.Show();
var result = LoginWindow.ShowDialogAsync(owner, args.ElementAtOrDefault(0) ?? "", args.ElementAtOrDefault(1) ?? "");
var done = new CancellationTokenSource();
// Stops the loop once the dialog task ends, so reading Result below cannot block.
_ = result.ContinueWith(_ => done.Cancel());
Dispatcher.UIThread.MainLoop(done.Token);
Console.WriteLine(result.Result?.ToString() ?? "Connexion annulée.");
