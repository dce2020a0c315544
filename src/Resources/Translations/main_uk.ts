<?xml version="1.0" encoding="utf-8"?>
<!DOCTYPE TS>
<TS version="2.1" language="uk_UA">
<context><name>main</name>
<message><source>By selecting install you agree to our &lt;a href="https://www.lanmeza.example/eula" style="color:#b1b1b1"&gt;Terms &amp; Policies&lt;/a&gt;</source><translation>Натискаючи «Встановити», ви приймаєте наші &lt;a href="https://www.lanmeza.example/eula" style="color:#b1b1b1"&gt;Умови та правила&lt;/a&gt;</translation></message>
<message><source>You're almost done</source><translation>Майже готово</translation></message>
<message><source>Close</source><translation>Закрити</translation></message>
<message><source>Free and secure calls and messages</source><translation>Безкоштовні та захищені дзвінки й повідомлення</translation></message>
<message><source>Install</source><translation>Встановити</translation></message>
<message><source>Installing...</source><translation>Встановлення...</translation></message>
<message><source>A newer version of this product is installed.</source><translation>Уже встановлено новішу версію цього продукту.</translation></message>
<message><source>One or more issues caused the setup to fail</source><translation>Встановлення не вдалося через одну або кілька проблем</translation></message>
<message><source>Remove</source><translation>Видалити</translation></message>
<message><source>Click "Remove" to uninstall it.</source><translation>Натисніть "Видалити", щоб видалити програму.</translation></message>
<message><source>The same Lanmeza account on all your devices</source><translation>Той самий обліковий запис Lanmeza на всіх ваших пристроях</translation></message>
<message><source>Uninstalling...</source><translation>Видалення...</translation></message>
<message><source>Lanmeza for Desktop</source><translation>Lanmeza для комп’ютера</translation></message>
<message><source>You won't be able to stop the installation once it begins</source><translation>Після початку встановлення його не можна буде зупинити</translation></message>
<message><source>Installation finished!</source><translation>Встановлення завершено!</translation></message>
<message><source>Retry</source><translation>Повторити</translation></message>
<message><source>Failed to download installation files. Please, check your internet connection and try again</source><translation>Не вдалося завантажити інсталяційні файли. Перевірте підключення до інтернету та спробуйте ще раз</translation></message>
<message><source>Operation Canceled</source><translation>Операцію скасовано</translation></message>
<message><source>Are you sure you want to cancel?&#13;&#10;'Yes' - Confirm to cancel the installation.&#13;&#10;'No' - Not confirming to cancel the installation</source><translation>Ви впевнені, що хочете скасувати?&#13;&#10;'Так' - підтвердити скасування встановлення.&#13;&#10;'Ні' - не скасовувати встановлення</translation></message>
<message><source>Cancel</source><translation>Скасувати</translation></message>
<message><source>Error</source><translation>Помилка</translation></message>
<message><source>Warning</source><translation>Попередження</translation></message>
<message><source>Information</source><translation>Інформація</translation></message>
<message><source>Abort</source><translation>Перервати</translation></message>
<message><source>Ignore</source><translation>Пропустити</translation></message>
<message><source>Stop</source><translation>Зупинити</translation></message>
<message><source>Files In Use</source><translation>Файли використовуються</translation></message>
<message><source>Click 'Ignore' to continue setup(reboot maybe required)</source><translation>Натисніть 'Пропустити', щоб продовжити встановлення (може знадобитися перезавантаження)</translation></message>
<message><source>The following applications are using files that need to be updated by this setup.</source><translation>Наведені нижче програми використовують файли, які має оновити ця програма встановлення.</translation></message>
<message><source>Click 'Stop' to close the application.</source><translation>Натисніть 'Зупинити', щоб закрити програму.</translation></message>
<message><source>Click 'Abort' to abort setup.</source><translation>Натисніть 'Перервати', щоб перервати встановлення.</translation></message>
<message><source>OK</source><translation>OK</translation></message>
<message><source>No</source><translation>Ні</translation></message>
<message><source>Yes</source><translation>Так</translation></message>
<message><source>Update</source><translation>Оновити</translation></message>
<message><source>Lanmeza will be downloaded and installed on your computer.</source><translation>Lanmeza буде завантажено та встановлено на ваш комп’ютер.</translation></message>
<message><source>Lanmeza will be updated to the latest version.</source><translation>Lanmeza буде оновлено до останньої версії.</translation></message>
<message><source>Continue</source><translation>Продовжити</translation></message>
</context>
</TS>
