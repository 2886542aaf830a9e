/*
 * Runs a console walk-through of the test helpers and prints each result without asserting
 * anything. It first hooks a reply printer to the mock communication handler, sends a write and
 * then a read, and prints the mock's log lines. It then compares two string lists ignoring case
 * and two XML snippets that differ only in attribute order. Finally it uses the reflection helpers
 * to call Counter's private methods and to set and read its private field.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using TestUtility;

namespace Example
{
    /// <summary>
    /// All members are private, so Main can reach them only through the reflection helpers.
    /// </summary>
    public class Counter
    {
        /// <summary>
        /// Starts at 5, so the Add(3) call in Main prints 8 before the field is overwritten with
        /// 42.
        /// </summary>
        private int _count = 5;

        /// <summary>
        /// Static, so the count of Reset calls is shared by all instances.
        /// </summary>
        private static int _resets;

        private int Add(int amount)
        {
            _count += amount;
            return _count;
        }

        private static void Reset()
        {
            _resets++;
            Console.WriteLine("Reset called {0} time(s)", _resets);
        }
    }

    public static class Program
    {
        public static void Main()
        {
            var mock = new CommHandlerMockClass();
            ICommHandler handler = mock;
            // The tests expect this event to fire synchronously inside each Send, so each reply
            // prints before Send returns.
            handler.MessageReceivedEvent += (sender, e) =>
            {
                var reply = handler.GetLastMessage();
                Console.WriteLine("Reply: {0} bank {1} addr {2}, data {3}, result {4}",
                    reply.Type, reply.DC, reply.Addr, BitConverter.ToString(reply.Data), reply.Result);
            };

            handler.Send(new CommunicationMessage { Type = MessageType.WRITE, DC = 2, Addr = 16, Data = new byte[] { 0xCA, 0xFE } });
            // The read starts one address below the write, so it comes back as 00-CA-FE-00: 15 was
            // never written, 16 and 17 hold the written bytes, and 18 reads as zero.
            handler.Send(new CommunicationMessage { Type = MessageType.READ, DC = 2, Addr = 15, NrOfBytes = 4 });
            foreach (var line in mock.Messages)
            {
                Console.WriteLine("Logged: " + line);
            }

            var listComparer = new Comparers.GenericListComparer<string>(StringComparer.OrdinalIgnoreCase);
            Console.WriteLine("Lists equal ignoring case: {0}",
                listComparer.Equals(new List<string> { "a", "B" }, new List<string> { "A", "b" }));

            var xmlComparer = new XmlStructureComparer();
            Console.WriteLine("XML equal with attributes reordered: {0}",
                xmlComparer.XmlStructuresAreEqual("<item id=\"1\" name=\"x\"/>", "<item name=\"x\" id=\"1\"/>"));

            var counter = new Counter();
            Console.WriteLine("Add(3) returned {0}", Reflection.InvokePrivateInstanceMethod(counter, "Add", new object[] { 3 }));
            // Reset is static and takes no parameters, so a type and a null argument array are
            // passed.
            Reflection.InvokePrivateStaticMethod(typeof(Counter), "Reset", null);
            Reflection.SetPrivateFieldValue(counter, "_count", 42);
            Console.WriteLine("_count is now {0}", Reflection.GetPrivateFieldValue(counter, "_count"));
        }
    }
}
