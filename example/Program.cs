/*
 * Runs the game interactively. After boot, a background thread queues each non-blank line of
 * input, while the main thread either executes one queued command and prints its reply and the
 * status, or runs a single frame when the queue is empty. The program ends when Application.Quit
 * stops the player loop, or when input has ended and the queue is drained.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The start: boots build index 0 as a player does, runs the player loop in real time and carries out the
    /// typed commands, one a line, as they arrive. End of input or Application.Quit ends the program.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Filled by the reader thread and emptied by the main loop.
        /// </summary>
        private static readonly ConcurrentQueue<string> _lines = new ConcurrentQueue<string>();
        private static volatile bool _inputEnded;

        public static void Main(string[] args)
        {
            bool android = args.Length > 0 && args[0] == "Android";
            Console.WriteLine("Catch the drops" + (android ? " (Android build)" : "") + ". Commands: " + Host.Commands);
            StateMachine.StateChanged += state => Console.WriteLine("State: " + state.GetName());
            Host.Boot(android);
            new Thread(ReadInput) { IsBackground = true }.Start();

            while (PlayerLoop.Running)
            {
                // The flag is read before the dequeue attempt. If it was already true, the reader
                // had queued its last line, so an empty queue then really means no more commands.
                bool ended = _inputEnded;
                if (_lines.TryDequeue(out string line))
                {
                    // When input is piped, the command is echoed so the output shows what ran.
                    if (Console.IsInputRedirected)
                    {
                        Console.WriteLine("> " + line);
                    }
                    string said = Host.Execute(line);
                    if (said != null)
                    {
                        Console.WriteLine(said);
                    }
                    // The status line follows every command, unknown ones included.
                    Console.WriteLine(Host.Status());
                }
                else if (ended)
                {
                    break;
                }
                else
                {
                    PlayerLoop.Run(0f);
                }
            }
        }

        private static void ReadInput()
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Blank lines are dropped and never reach Execute.
                if (line.Trim().Length > 0)
                {
                    _lines.Enqueue(line);
                }
            }
            _inputEnded = true;
        }
    }
}
