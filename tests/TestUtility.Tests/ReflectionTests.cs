/*
 * Tests the reflection helpers against a private nested class. They call private instance and
 * static methods and read and write a private field. A method or field name that does not exist
 * raises InvalidOperationException.
 */
using System;
using System.Reflection;
using Xunit;

namespace TestUtility.Tests
{
    public class ReflectionTests
    {
        /// <summary>
        /// StaticCalls is public so the test can read the call count without reflection.
        /// </summary>
        private class Target
        {
            private int _value = 1;

            /// <summary>
            /// Static, so its value can carry over from other runs in the same process; the test
            /// compares with the value read just before the call.
            /// </summary>
            public static int StaticCalls;

            private int Doubled(int factor)
            {
                return _value * 2 * factor;
            }

            private static void CountCall()
            {
                StaticCalls++;
            }

            private void Fail()
            {
                throw new ArgumentException("inner");
            }
        }

        [Fact]
        public void PrivateMembersAreReachedAndMissingOnesThrow()
        {
            var target = new Target();
            // _value starts at 1, so Doubled(1) gives 1 * 2 * 1 = 2.
            Assert.Equal(2, TestUtility.Reflection.InvokePrivateInstanceMethod(target, "Doubled", new object[] { 1 }));

            TestUtility.Reflection.SetPrivateFieldValue(target, "_value", 5);
            // The read returns the value just written, boxed as object.
            Assert.Equal(5, TestUtility.Reflection.GetPrivateFieldValue(target, "_value"));

            var before = Target.StaticCalls;
            TestUtility.Reflection.InvokePrivateStaticMethod(typeof(Target), "CountCall", null);
            Assert.Equal(before + 1, Target.StaticCalls);

            Assert.Throws<InvalidOperationException>(() => TestUtility.Reflection.InvokePrivateInstanceMethod(target, "Missing", null));
            Assert.Throws<InvalidOperationException>(() => TestUtility.Reflection.InvokePrivateStaticMethod(typeof(Target), "Missing", null));
            Assert.Throws<InvalidOperationException>(() => TestUtility.Reflection.GetPrivateFieldValue(target, "_missing"));
            Assert.Throws<InvalidOperationException>(() => TestUtility.Reflection.SetPrivateFieldValue(target, "_missing", 0));
        }

        [Fact]
        public void ExceptionInsideInvokedMethodArrivesWrapped()
        {
            // The helper does not unwrap the exception, so the ArgumentException thrown inside
            // Fail arrives as the InnerException.
            var exception = Assert.Throws<TargetInvocationException>(
                () => TestUtility.Reflection.InvokePrivateInstanceMethod(new Target(), "Fail", null));
            Assert.IsType<ArgumentException>(exception.InnerException);
        }
    }
}
