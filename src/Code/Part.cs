namespace SmartDeviceProject_PD.Code
{
    /// <summary>
    /// 商品: the barcode and the amount counted for it.
    /// </summary>
    public class Part
    {
        public string PN { get; set; }

        public float Qty { get; set; }
    }
}
