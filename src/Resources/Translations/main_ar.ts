<?xml version="1.0" encoding="utf-8"?>
<!DOCTYPE TS>
<TS version="2.1" language="ar_SA">
<context><name>main</name>
<message><source>By selecting install you agree to our &lt;a href="https://www.lanmeza.example/eula" style="color:#b1b1b1"&gt;Terms &amp; Policies&lt;/a&gt;</source><translation>بتحديد تثبيت، فإنك توافق على &lt;a href="https://www.lanmeza.example/eula" style="color:#b1b1b1"&gt;الشروط والسياسات&lt;/a&gt; الخاصة بنا</translation></message>
<message><source>You're almost done</source><translation>أوشكت على الانتهاء</translation></message>
<message><source>Close</source><translation>إغلاق</translation></message>
<message><source>Free and secure calls and messages</source><translation>مكالمات ورسائل مجانية وآمنة</translation></message>
<message><source>Install</source><translation>تثبيت</translation></message>
<message><source>Installing...</source><translation>جارٍ التثبيت...</translation></message>
<message><source>A newer version of this product is installed.</source><translation>تم تثبيت إصدار أحدث من هذا المنتج بالفعل.</translation></message>
<message><source>One or more issues caused the setup to fail</source><translation>تسببت مشكلة واحدة أو أكثر في فشل الإعداد</translation></message>
<message><source>Remove</source><translation>إزالة</translation></message>
<message><source>Click "Remove" to uninstall it.</source><translation>انقر فوق "إزالة" لإلغاء تثبيته.</translation></message>
<message><source>The same Lanmeza account on all your devices</source><translation>حساب Lanmeza نفسه على جميع أجهزتك</translation></message>
<message><source>Uninstalling...</source><translation>جارٍ إلغاء التثبيت...</translation></message>
<message><source>Lanmeza for Desktop</source><translation>Lanmeza لسطح المكتب</translation></message>
<message><source>You won't be able to stop the installation once it begins</source><translation>لن تتمكن من إيقاف التثبيت بمجرد أن يبدأ</translation></message>
<message><source>Installation finished!</source><translation>اكتمل التثبيت!</translation></message>
<message><source>Retry</source><translation>إعادة المحاولة</translation></message>
<message><source>Failed to download installation files. Please, check your internet connection and try again</source><translation>فشل تنزيل ملفات التثبيت. يُرجى التحقق من اتصالك بالإنترنت والمحاولة مرة أخرى</translation></message>
<message><source>Operation Canceled</source><translation>تم إلغاء العملية</translation></message>
<message><source>Are you sure you want to cancel?&#13;&#10;'Yes' - Confirm to cancel the installation.&#13;&#10;'No' - Not confirming to cancel the installation</source><translation>هل أنت متأكد من أنك تريد الإلغاء؟&#13;&#10;'نعم' - تأكيد إلغاء التثبيت.&#13;&#10;'لا' - عدم إلغاء التثبيت</translation></message>
<message><source>Cancel</source><translation>إلغاء</translation></message>
<message><source>Error</source><translation>خطأ</translation></message>
<message><source>Warning</source><translation>تحذير</translation></message>
<message><source>Information</source><translation>معلومات</translation></message>
<message><source>Abort</source><translation>إحباط</translation></message>
<message><source>Ignore</source><translation>تجاهل</translation></message>
<message><source>Stop</source><translation>إيقاف</translation></message>
<message><source>Files In Use</source><translation>ملفات قيد الاستخدام</translation></message>
<message><source>Click 'Ignore' to continue setup(reboot maybe required)</source><translation>انقر فوق 'تجاهل' لمتابعة الإعداد (قد تكون إعادة التشغيل مطلوبة)</translation></message>
<message><source>The following applications are using files that need to be updated by this setup.</source><translation>تستخدم التطبيقات التالية ملفات يجب تحديثها بواسطة برنامج الإعداد هذا.</translation></message>
<message><source>Click 'Stop' to close the application.</source><translation>انقر فوق 'إيقاف' لإغلاق التطبيق.</translation></message>
<message><source>Click 'Abort' to abort setup.</source><translation>انقر فوق 'إحباط' لإحباط الإعداد.</translation></message>
<message><source>OK</source><translation>موافق</translation></message>
<message><source>No</source><translation>لا</translation></message>
<message><source>Yes</source><translation>نعم</translation></message>
<message><source>Update</source><translation>تحديث</translation></message>
<message><source>Lanmeza will be downloaded and installed on your computer.</source><translation>سيتم تنزيل Lanmeza وتثبيته على جهاز الكمبيوتر الخاص بك.</translation></message>
<message><source>Lanmeza will be updated to the latest version.</source><translation>سيتم تحديث Lanmeza إلى أحدث إصدار.</translation></message>
<message><source>Continue</source><translation>متابعة</translation></message>
</context>
</TS>
