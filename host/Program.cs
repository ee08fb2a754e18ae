// Plays the browser plug-in's part: starts the app with the object tag's initParams (the first
// argument, "key=value,key=value"), prints its tree, then takes "click N" lines from standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ImageSnipperV2;

var initParams = (args.Length > 0 ? args[0] : string.Empty)
    .Split(',', StringSplitOptions.RemoveEmptyEntries)
    .Select(pair => pair.Split('=', 2))
    .ToDictionary(pair => pair[0].Trim(), pair => pair.Length > 1 ? pair[1].Trim() : string.Empty);

var app = new App();
app.Host.Source = new Uri(typeof(App).Assembly.Location);
app.RaiseStartup(initParams);
var elements = PrintTree();

string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 2 && words[0] == "click" && int.TryParse(words[1], out var n) && n >= 0 && n < elements.Count)
    {
        elements[n].RaiseMouseLeftButtonDown(new Point());
        elements[n].RaiseMouseLeftButtonUp(new Point());
        elements = PrintTree();
    }
    else
    {
        Console.WriteLine("usage: click N, N from 0 to " + (elements.Count - 1));
    }
}

// One numbered line an element, depth first; an Image shows its source, pixel size, size and opacity.
List<FrameworkElement> PrintTree()
{
    var list = new List<FrameworkElement>();
    Visit((FrameworkElement)app.RootVisual, 0);
    return list;

    void Visit(FrameworkElement element, int depth)
    {
        var text = $"{list.Count,3} {new string(' ', 2 * depth)}{element.GetType().Name} {element.Name}";
        if (element is Image image)
        {
            var bitmap = image.Source as BitmapImage;
            text += $" source={bitmap?.UriSource} pixels={bitmap?.PixelWidth}x{bitmap?.PixelHeight} size={image.Width}x{image.Height} opacity={image.Opacity}";
        }

        Console.WriteLine(text);
        list.Add(element);
        for (var i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
        {
            Visit((FrameworkElement)VisualTreeHelper.GetChild(element, i), depth + 1);
        }
    }
}
