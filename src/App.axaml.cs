/*
 * Avalonia application whose initialization loads its companion XAML markup.
 */
using Avalonia;
using Avalonia.Markup.Xaml;

namespace Core.Desktop;

public partial class App : Application
{
    public override void Initialize() => AvaloniaXamlLoader.Load(this);
}
