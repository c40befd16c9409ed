/*
 * Account detail kinds: 25 implicitly numbered members, 0 through 24, with Wallet last at 24;
 * inserting or reordering members shifts the value of every later one.
 */
namespace VELRETEC
{
    public enum _accountDetailType
    {
        สินค้า_ต้นทุน, สินค้า_ราคา, ธนาคาร, ธนาคาร_ค่าธรรมเนียม,
        ธนาคาร_หักค่าธรรมเนียม,
        ธนาคาร_เช็ครับล่วงหน้า,
        ธนาคาร_เช็คจ่ายล่วงหน้า,
        ธนาคาร_เช็ครับคืน,
        ธนาคาร_เช็ครับคืน_ไม่รวมค่าธรรมเนียม,
        ธนาคาร_บัตรเครดิต,
        ธนาคาร_โอนเงินระหว่างธนาคาร_ออก,
        ธนาคาร_โอนเงินระหว่างธนาคาร_เข้า,
        เช็คจ่าย, เช็ครับ,
        เงินสดย่อย, รายวันเงินสดย่อย,
        รายได้อื่น, ค่าใช้จ่ายอื่น,
        รับจ่าย_รายได้อื่น, รับจ่าย_ค่าใช้จ่ายอื่น,
        เงินมัดจำรับ, เงินล่่วงหน้ารับ,
        สินทรัพย์_ราคาซื้อ, สินทรัพย์_ค่าเสื่อม, Wallet
    }
}
