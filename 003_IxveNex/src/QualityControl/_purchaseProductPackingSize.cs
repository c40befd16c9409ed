/*
 * Describes how a purchased item lot is packed: the number of containers, whether they share a
 * size, and a list of numbered containers, each with a weight and unit. GenerateContainer appends
 * NumOfContainer entries numbered from 1, and UpdateWeightSameSize then writes one weight and unit
 * into every entry.
 */
using System.Collections.Generic;

namespace IxveNex.QualityControl
{
    public class _purchaseProductPackingSize
    {
        public string ItemCode { get; set; }
        public string LotNumber { get; set; }
        public int NumOfContainer { get; set; }
        public bool SameSize { get; set; }
        public decimal Weight { get; set; }
        public string UnitCode { get; set; }
        public List<_productContainer> Containers { get; set; }

        public _purchaseProductPackingSize()
        {
            this.Containers = new List<_productContainer>();
        }

        /// <summary>
        /// Appends without clearing first. Two calls with NumOfContainer 3 give six entries
        /// numbered 1, 2, 3, 1, 2, 3, and zero or a negative count adds none.
        /// </summary>
        public void GenerateContainer()
        {
            for (int i = 1; i <= NumOfContainer; i++)
            {
                _productContainer _productContainer = new _productContainer();
                _productContainer.No = i;
                this.Containers.Add(_productContainer);
            }
        }

        /// <summary>
        /// Touches only containers that already exist, so it does nothing before GenerateContainer.
        /// It leaves this object's own Weight and UnitCode unchanged.
        /// </summary>
        public void UpdateWeightSameSize(decimal weight, string unitCode)
        {
            for (int i = 0; i < this.Containers.Count; i++)
            {
                this.Containers[i].Weight = weight;
                this.Containers[i].unitCode = unitCode;
            }
        }
    }

    public class _productContainer
    {
        public int No { get; set; }
        public decimal Weight { get; set; }
        /// <summary>
        /// Defaults to an empty string, so the unit is never null before it is assigned.
        /// </summary>
        public string unitCode { get; set; } = "";
    }
}
