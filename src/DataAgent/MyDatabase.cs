/*
 * The entire stored data set, saved to database.xml as one object. Every list starts empty, so a
 * new or missing file still gives usable empty tables.
 */
using Entity;
using System.Collections.Generic;

namespace DataAgent
{
    public class MyDatabase
    {
        public List<MyPrintRecord> Records { get; set; } = new List<MyPrintRecord>();
        public List<MyPeople> People { get; set; } = new List<MyPeople>();
        public List<MyGoods> Goods { get; set; } = new List<MyGoods>();
        public List<MyKinder> Kinders { get; set; } = new List<MyKinder>();
        public List<MyClass> Classes { get; set; } = new List<MyClass>();
        public List<MyPayType> PayTypes { get; set; } = new List<MyPayType>();
    }
}
