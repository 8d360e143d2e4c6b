/*
 * Value record of sign-in data, in which the tenant and the two-factor code may be null.
 */
namespace Core.Desktop.Models;

public record LoginInput(string? Tenant, string Email, string Password, string? TwoFactorCode);
