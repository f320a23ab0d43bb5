// Stand-in for the phone: starts the app, then reads the user's input one line at a time and
// prints what the phone shows after each.
using System;

namespace GalsaVan.Stubs
{
    static class Program
    {
        static void Main()
        {
            var screen = Console.Out;
            using (var phone = new Phone())
            {
                screen.Write(phone.Start());
                string line;
                while (!phone.Closed && (line = Console.ReadLine()) != null)
                {
                    screen.WriteLine("> " + line);
                    screen.Write(phone.Send(line));
                }
            }
        }
    }
}
