/*
 * Exercises the login dialog under headless Avalonia. Each test opens the dialog over a fresh
 * owner and reaches its view model through the owned window. It then runs a command and checks the
 * dialog task or its side effect. The sign-up test puts a fake xdg-open first on PATH to capture
 * the opened address.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Core.Desktop.Models;
using Core.Desktop.ViewModels;
using Core.Desktop.Views;
using Xunit;

[assembly: AvaloniaTestApplication(typeof(Core.Desktop.Tests.LoginWindowTests))]

namespace Core.Desktop.Tests;

public class LoginWindowTests
{
    /// <summary>
    /// The assembly attribute above names this class, which supplies the headless app the tests run
    /// in.
    /// </summary>
    public static AppBuilder BuildAvaloniaApp() => AppBuilder.Configure<App>().UseHeadless(new());

    private static (Task<LoginInput?> Result, LoginViewModel ViewModel) Open()
    {
        var owner = new Window();
        owner.Show();
        var result = LoginWindow.ShowDialogAsync(owner, "acme", "alice@example.com");
        // The dialog is expected to be the owner's first owned window, with the view model as its
        // data context.
        return (result, (LoginViewModel)owner.OwnedWindows[0].DataContext!);
    }

    [AvaloniaFact]
    public void Login_returns_the_typed_input()
    {
        var (result, viewModel) = Open();
        Assert.True(viewModel.IsTenantVisible);
        viewModel.Tenant = " acme ";
        viewModel.Password = "secret";
        viewModel.LoginCommand.Execute(null);
        // " acme " is trimmed, the email comes from the default, and the empty code becomes null.
        // Reading Result only once the task has completed avoids blocking the UI thread.
        Assert.Equal(new LoginInput("acme", "alice@example.com", "secret", null), result.IsCompleted ? result.Result : null);
    }

    [AvaloniaFact]
    public void Login_shows_an_error_and_stays_open_when_a_field_is_missing()
    {
        var (result, viewModel) = Open();
        foreach (var (tenant, email, password) in new[] { (" ", "a@b.c", "x"), ("acme", " ", "x"), ("acme", "a@b.c", "") })
        {
            (viewModel.Tenant, viewModel.Email, viewModel.Password, viewModel.ErrorMessage) = (tenant, email, password, "");
            viewModel.LoginCommand.Execute(null);
            Assert.NotEmpty(viewModel.ErrorMessage);
            Assert.False(result.IsCompleted);
        }
    }

    [AvaloniaFact]
    public void Cancel_returns_null()
    {
        var (result, viewModel) = Open();
        viewModel.CancelCommand.Execute(null);
        Assert.True(result.IsCompletedSuccessfully && result.Result == null);
    }

    [AvaloniaFact]
    public void Create_account_hands_the_sign_up_address_to_xdg_open()
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        var script = Path.Combine(folder, "xdg-open");
        var log = Path.Combine(folder, "url");
        // The script writes to a temporary name and then renames it, so the log file appears only
        // once its contents are complete.
        File.WriteAllText(script, $"#!/bin/sh\necho \"$1\" > {log}.t && mv {log}.t {log}\n");
        File.SetUnixFileMode(script, UnixFileMode.UserRead | UnixFileMode.UserExecute);
        var path = Environment.GetEnvironmentVariable("PATH");
        // Prepending the folder lets the shell-execute launch on Linux find this script before the
        // real opener.
        Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
        try
        {
            Open().ViewModel.CreateAccountCommand.Execute(null);
            Assert.True(SpinWait.SpinUntil(() => File.Exists(log), 10000));
            Assert.Equal(LoginViewModel.SignUpUrl, File.ReadAllText(log).Trim());
        }
        finally
        {
            Environment.SetEnvironmentVariable("PATH", path);
        }
    }
}
