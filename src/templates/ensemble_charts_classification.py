accuracy["Accuracy"].plot.bar(figsize=(10, 5), ylim=(0, 1), title="Accuracy on the testing set")
plt.show()
