/*
 * The LAN plug-in uses this assembly's NIC_Adapter and IfTable for the wired card.
 */
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("LAN")]
