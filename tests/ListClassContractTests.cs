namespace FxComApiTrader.Tests
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using Xunit;

    public class ListClassContractTests
    {
        /// <summary>
        /// Each list coclass implements its Fx...List, which extends its BriraRa...List, and every
        /// member keeps the interface's DispId, the number a COM caller dispatches by.
        /// </summary>
        [Fact]
        public void ListClassesKeepTheirInterfacesDispIds()
        {
            foreach (Type coclass in new[] { typeof(FxAccountListClass), typeof(FxLotListClass), typeof(FxOrderListClass), typeof(FxPairListClass), typeof(FxTradeListClass) })
            {
                Type list = coclass.GetInterface(coclass.Name.Replace("Class", string.Empty));
                InterfaceMapping map = coclass.GetInterfaceMap(Assert.Single(list.GetInterfaces()));
                Assert.NotEmpty(map.InterfaceMethods);
                for (int i = 0; i < map.InterfaceMethods.Length; i++)
                    Assert.Equal(map.InterfaceMethods[i].GetCustomAttribute<DispIdAttribute>().Value, map.TargetMethods[i].GetCustomAttribute<DispIdAttribute>().Value);
            }
        }
    }
}
