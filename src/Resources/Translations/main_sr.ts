<?xml version="1.0" encoding="utf-8"?>
<!DOCTYPE TS>
<TS version="2.1" language="sr_RS">
<context><name>main</name>
<message><source>By selecting install you agree to our &lt;a href="https://www.lanmeza.example/eula" style="color:#b1b1b1"&gt;Terms &amp; Policies&lt;/a&gt;</source><translation>Избором опције Инсталирај прихватате наше &lt;a href="https://www.lanmeza.example/eula" style="color:#b1b1b1"&gt;Услове и правила&lt;/a&gt;</translation></message>
<message><source>You're almost done</source><translation>Скоро сте завршили</translation></message>
<message><source>Close</source><translation>Затвори</translation></message>
<message><source>Free and secure calls and messages</source><translation>Бесплатни и безбедни позиви и поруке</translation></message>
<message><source>Install</source><translation>Инсталирај</translation></message>
<message><source>Installing...</source><translation>Инсталирање...</translation></message>
<message><source>A newer version of this product is installed.</source><translation>Већ је инсталирана новија верзија овог производа.</translation></message>
<message><source>One or more issues caused the setup to fail</source><translation>Инсталација није успела због једног или више проблема</translation></message>
<message><source>Remove</source><translation>Уклони</translation></message>
<message><source>Click "Remove" to uninstall it.</source><translation>Кликните на "Уклони" да бисте га деинсталирали.</translation></message>
<message><source>The same Lanmeza account on all your devices</source><translation>Исти Lanmeza налог на свим вашим уређајима</translation></message>
<message><source>Uninstalling...</source><translation>Деинсталирање...</translation></message>
<message><source>Lanmeza for Desktop</source><translation>Lanmeza за рачунар</translation></message>
<message><source>You won't be able to stop the installation once it begins</source><translation>Када инсталација почне, нећете моћи да је зауставите</translation></message>
<message><source>Installation finished!</source><translation>Инсталација је завршена!</translation></message>
<message><source>Retry</source><translation>Покушај поново</translation></message>
<message><source>Failed to download installation files. Please, check your internet connection and try again</source><translation>Преузимање инсталационих датотека није успело. Проверите интернет везу и покушајте поново</translation></message>
<message><source>Operation Canceled</source><translation>Операција је отказана</translation></message>
<message><source>Are you sure you want to cancel?&#13;&#10;'Yes' - Confirm to cancel the installation.&#13;&#10;'No' - Not confirming to cancel the installation</source><translation>Да ли сте сигурни да желите да откажете?&#13;&#10;'Да' - Потврдите отказивање инсталације.&#13;&#10;'Не' - Немојте отказати инсталацију</translation></message>
<message><source>Cancel</source><translation>Откажи</translation></message>
<message><source>Error</source><translation>Грешка</translation></message>
<message><source>Warning</source><translation>Упозорење</translation></message>
<message><source>Information</source><translation>Информације</translation></message>
<message><source>Abort</source><translation>Прекини</translation></message>
<message><source>Ignore</source><translation>Занемари</translation></message>
<message><source>Stop</source><translation>Заустави</translation></message>
<message><source>Files In Use</source><translation>Датотеке у употреби</translation></message>
<message><source>Click 'Ignore' to continue setup(reboot maybe required)</source><translation>Кликните на 'Занемари' да бисте наставили инсталацију (можда ће бити потребно поновно покретање)</translation></message>
<message><source>The following applications are using files that need to be updated by this setup.</source><translation>Следеће апликације користе датотеке које овај инсталациони програм мора да ажурира.</translation></message>
<message><source>Click 'Stop' to close the application.</source><translation>Кликните на 'Заустави' да бисте затворили апликацију.</translation></message>
<message><source>Click 'Abort' to abort setup.</source><translation>Кликните на 'Прекини' да бисте прекинули инсталацију.</translation></message>
<message><source>OK</source><translation>У реду</translation></message>
<message><source>No</source><translation>Не</translation></message>
<message><source>Yes</source><translation>Да</translation></message>
<message><source>Update</source><translation>Ажурирај</translation></message>
<message><source>Lanmeza will be downloaded and installed on your computer.</source><translation>Lanmeza ће бити преузет и инсталиран на ваш рачунар.</translation></message>
<message><source>Lanmeza will be updated to the latest version.</source><translation>Lanmeza ће бити ажуриран на најновију верзију.</translation></message>
<message><source>Continue</source><translation>Настави</translation></message>
</context>
</TS>
