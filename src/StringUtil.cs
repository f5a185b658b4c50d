using System;

public class StringUtil
{
  /// <summary>
  /// Возвращает окончание для множественного числа слова на основании числа и массива окончаний
  /// </summary>
  /// <param name="num">Число на основе которого нужно сформировать окончание</param>
  /// <param name="nominative">Форма слова для чисел, оканчивающихся на 1</param>
  /// <param name="accusative">Форма слова для чисел, оканчивающихся на 2-4</param>
  /// <param name="genitive">Форма слова для остальных чисел</param>
  /// <returns></returns>
   public static string Ending(int num, string nominative, string accusative, string genitive)
  {
      string ending;
      // Last decimal digit from the string form; for negatives the minus sign sits before it, so
      // the digit is still read correctly.
      int lastDigit = int.Parse(num.ToString().Substring(num.ToString().Length - 1, 1));
      // Abs keeps the teens check working for negative numbers.
      int lastTwo = Math.Abs(num % 100);
      if (lastDigit == 1 && lastTwo != 11)
      {
          ending = nominative;
      }
      else if (((lastDigit > 4) && (lastDigit < 10)) || ((lastTwo > 10) && (lastTwo < 15))  || (lastDigit == 0))
      {
          ending = genitive;
      }
      else
      {
          ending = accusative;
      }
      return ending;
  }
}
