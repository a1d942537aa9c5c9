/*
 * Stands in for the phone: starts the app and reads commands from standard input, one a line,
 * until quit or the end of the input; the screen is printed after each command and whenever it
 * changes.
 */
using System;
using DeviceStandIn;

var phone = new Phone(Console.Write);
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    phone.Run(line);
}
