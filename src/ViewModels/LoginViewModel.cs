/*
 * Backs the login form by holding the typed fields and validating them on login. It hands the
 * result to the close callback given at construction, or null on cancel. Generated observable
 * properties raise change events for binding, and tenant visibility follows the
 * professional-account flag.
 */
using System;
using System.Diagnostics;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Core.Desktop.Models;

namespace Core.Desktop.ViewModels;

public partial class LoginViewModel : ObservableObject
{
    public const string SignUpUrl = "https://example.com/signup";

    private readonly Action<LoginInput?> _close;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsTenantVisible))]
    private bool _isProfessionalAccount;

    [ObservableProperty] private string _tenant;
    [ObservableProperty] private string _email;
    [ObservableProperty] private string _password = "";
    [ObservableProperty] private string _twoFactorCode = "";
    [ObservableProperty] private string _errorMessage = "";

    public LoginViewModel(string defaultTenant, string defaultEmail, Action<LoginInput?> close)
    {
        _tenant = defaultTenant;
        _email = defaultEmail;
        // A non-blank default tenant turns on professional mode: "acme" gives true, and "" or
        // spaces give false.
        _isProfessionalAccount = !string.IsNullOrWhiteSpace(defaultTenant);
        _close = close;
    }

    public bool IsTenantVisible => IsProfessionalAccount;

    [RelayCommand]
    private void Login()
    {
        // The checks stop at the first failure, and the tenant is required only in professional
        // mode. A password of spaces passes, since only an empty one is rejected.
        if (IsProfessionalAccount && string.IsNullOrWhiteSpace(Tenant))
            ErrorMessage = "Le tenant est requis.";
        else if (string.IsNullOrWhiteSpace(Email))
            ErrorMessage = "L'email est requis.";
        else if (string.IsNullOrEmpty(Password))
            ErrorMessage = "Le mot de passe est requis.";
        else
            _close(new LoginInput(IsProfessionalAccount ? Tenant.Trim() : null, Email.Trim(), Password,
                string.IsNullOrWhiteSpace(TwoFactorCode) ? null : TwoFactorCode));
    }

    [RelayCommand]
    private void Cancel() => _close(null);

    [RelayCommand]
    private void CreateAccount() => Process.Start(new ProcessStartInfo(SignUpUrl) { UseShellExecute = true });
}
