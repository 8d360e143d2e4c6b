/*
 * Shows a modal login dialog. The static entry point builds the window and gives it a view model
 * seeded with a default tenant and email, along with the window's own Close method. It then
 * returns the dialog's result task. The window icon is taken from the first bundled asset that
 * exists.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Media.Imaging;
using Avalonia.Platform;
using Core.Desktop.Models;
using Core.Desktop.ViewModels;

namespace Core.Desktop.Views;

public partial class LoginWindow : Window
{
    private LoginViewModel? _viewModel;

    public LoginWindow()
    {
        InitializeComponent();
        Icon = LoadWindowIcon();
    }

    /// <summary>
    /// The view model is set before ShowDialog, so the dialog already has its DataContext when it
    /// opens.
    /// </summary>
    public static Task<LoginInput?> ShowDialogAsync(Window owner, string defaultTenant, string defaultEmail)
    {
        var window = new LoginWindow();
        window.SetViewModel(defaultTenant, defaultEmail);
        return window.ShowDialog<LoginInput?>(owner);
    }

    private void SetViewModel(string defaultTenant, string defaultEmail)
    {
        _viewModel = new LoginViewModel(defaultTenant, defaultEmail, Close);
        DataContext = _viewModel;
    }

    private static WindowIcon? LoadWindowIcon()
    {
        var iconUris = new[]
        {
            new Uri("avares://Core.Desktop/Assets/core_logo.ico"),
            new Uri("avares://Core.Desktop/Assets/core_logo.png"),
            new Uri("avares://Core.Desktop/Assets/avalonia-logo.ico")
        };

        // The URIs are tried in list order. If none exists, the last one is opened anyway.
        using var stream = AssetLoader.Open(iconUris.FirstOrDefault(uri => AssetLoader.Exists(uri)) ?? iconUris[^1]);
        return new WindowIcon(new Bitmap(stream));
    }
}
