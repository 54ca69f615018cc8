/*
 * Resolves a native data marshaller for each managed data kind through Module1.ResolveMarshaller
 * and checks that data survives a trip to native memory and back. ConvertToNative gives a pointer
 * to native data, ConvertFromNative builds a managed object from such a pointer, and
 * ConvertToNativeWithUpdate rewrites native data that was already made. The theory at the end
 * feeds one empty instance of each kind to check the null and wrong-type cases.
 */
using System;
using System.Collections.Generic;
using ObvoNia_AttribDef;
using Xunit;

namespace Tests.NativeDataMarshallers
{
    /// <summary>
    /// Marked unsafe because the marshallers hand native data around as void pointers.
    /// </summary>
    public unsafe class MarshallerTests
    {
        /// <summary>
        /// Resolves the marshaller the way 001 does: Module1.ResolveMarshaller reads the data's
        /// MarshallerClassLocationAttribute and loads "AldaRa!NativeDataMarshallers.X" through LooselyCoupledCaller.
        /// </summary>
        private static IElsatraNativeDataMarshaller ResolveMarshaller(object pManagedData) => Module1.ResolveMarshaller(pManagedData, null);

        private static T RoundTrip<T>(T pManagedData)
        {
            IElsatraNativeDataMarshaller marshaller = ResolveMarshaller(pManagedData);
            void* pNativeData = marshaller.ConvertToNative(pManagedData);
            Assert.True(pNativeData != null);
            // IsType both asserts that the marshaller rebuilt the same data type and casts the
            // result, so callers can compare fields directly.
            return Assert.IsType<T>(marshaller.ConvertFromNative(pNativeData));
        }

        [Fact]
        public void DoubleListRoundTrips()
        {
            var data = new DoubleListManaged();
            // double.MaxValue checks that the extreme value is carried without loss.
            data.DoubleList.AddRange(new[] { 1.5, -2.25, double.MaxValue });
            Assert.Equal(data.DoubleList, RoundTrip(data).DoubleList);
        }

        [Fact]
        public void IntegersListRoundTrips()
        {
            var data = new IntegersListManaged();
            data.IntsList.AddRange(new[] { 7, -1, int.MinValue });
            Assert.Equal(data.IntsList, RoundTrip(data).IntsList);
        }

        [Fact]
        public void StringsListRoundTripsWithEmptyAndNullEntries()
        {
            var data = new StringsListManaged();
            // An empty string and a null entry must each come back as they were, not merged into
            // one another.
            data.StringsList.AddRange(new[] { "Wand", "", null, "Größe" });
            Assert.Equal(data.StringsList, RoundTrip(data).StringsList);
        }

        [Fact]
        public void LRUListDataRoundTrips()
        {
            var data = new LRUListDataNativeManaged { m_Enabled = true, m_MaxListSize = 5 };
            data.m_List.AddRange(new[] { 3, 1, 2 });
            LRUListDataNativeManaged back = RoundTrip(data);
            Assert.Equal(data.m_List, back.m_List);
            Assert.True(back.m_Enabled);
            Assert.Equal(5, back.m_MaxListSize);
        }

        [Fact]
        public void CommonControlsInitInfoRoundTrips()
        {
            var data = new CommonControlsInitInfoManaged { m_Stw = (IntPtr)0x1000, m_DocId = 42, m_ptrArrayData = (IntPtr)0x2000, m_pDialogDrawProxy = (IntPtr)0x3000 };
            CommonControlsInitInfoManaged back = RoundTrip(data);
            // The four fields are compared as one boxed array, so a mismatch shows all of them at
            // once.
            Assert.Equal(new object[] { data.m_Stw, data.m_DocId, data.m_ptrArrayData, data.m_pDialogDrawProxy },
                         new object[] { back.m_Stw, back.m_DocId, back.m_ptrArrayData, back.m_pDialogDrawProxy });
        }

        [Fact]
        public void AttribValueListRoundTripsTheSameObjects()
        {
            var data = new WpfImportAttrValCtrlListDataNativeManaged();
            data.m_ValueGuidAttribSetList.Add(Tuple.Create(new CN_DormerioBauteilInfoManaged(), new CN_AttribManaged()));
            data.m_ValueGuidAttribSetList.Add(Tuple.Create(new CN_DormerioBauteilInfoManaged(), (CN_AttribManaged)null));
            var back = RoundTrip(data).m_ValueGuidAttribSetList;
            Assert.Equal(2, back.Count);
            for (int i = 0; i < 2; i++)
            {
                // Assert.Same requires the round trip to hand back the very managed objects put
                // in, including the null second item, not copies.
                Assert.Same(data.m_ValueGuidAttribSetList[i].Item1, back[i].Item1);
                Assert.Same(data.m_ValueGuidAttribSetList[i].Item2, back[i].Item2);
            }
        }

        [Fact]
        public void UpdateReplacesTheNativeContents()
        {
            var data = new StringsListManaged();
            data.StringsList.AddRange(new[] { "a", "b", "c" });
            IElsatraNativeDataMarshaller marshaller = ResolveMarshaller(data);
            void* pNativeData = marshaller.ConvertToNative(data);
            var update = new StringsListManaged();
            update.StringsList.Add("d");
            // Three strings are replaced by one, and reading back must show only "d", with no
            // leftover "b" or "c".
            marshaller.ConvertToNativeWithUpdate(update, pNativeData);
            Assert.Equal(update.StringsList, ((StringsListManaged)marshaller.ConvertFromNative(pNativeData)).StringsList);
        }

        /// <summary>
        /// Only the instance's type matters here: it picks the marshaller, and the theory passes
        /// the instance back only as an update source.
        /// </summary>
        public static IEnumerable<object[]> AllKinds()
        {
            yield return new object[] { new DoubleListManaged() };
            yield return new object[] { new IntegersListManaged() };
            yield return new object[] { new StringsListManaged() };
            yield return new object[] { new LRUListDataNativeManaged() };
            yield return new object[] { new CommonControlsInitInfoManaged() };
            yield return new object[] { new WpfImportAttrValCtrlListDataNativeManaged() };
        }

        /// <summary>
        /// Null and objects of another type give no native data, null native data gives no managed object, and an
        /// update with a null target does nothing.
        /// </summary>
        [Theory]
        [MemberData(nameof(AllKinds))]
        public void NullAndWrongTypeYieldNothing(object pManagedData)
        {
            IElsatraNativeDataMarshaller marshaller = ResolveMarshaller(pManagedData);
            Assert.True(marshaller.ConvertToNative(null) == null);
            Assert.True(marshaller.ConvertToNative(new object()) == null);
            Assert.Null(marshaller.ConvertFromNative(null));
            // This step passes as long as an update aimed at a null native pointer returns without
            // throwing.
            marshaller.ConvertToNativeWithUpdate(pManagedData, null);
        }
    }
}
